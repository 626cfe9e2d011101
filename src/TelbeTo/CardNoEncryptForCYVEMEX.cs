/*
 * Checks a two-part card string and returns the card number when its check part matches. Encrypt
 * always returns an empty string, so only Decrypt does work. Decrypt splits the input on '?',
 * drops the first character of each part, and builds a check string from the card part with the
 * algorithm chosen by fangShi. It then compares that check string with the second part. Every
 * failure, including any exception, comes back as an empty string.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace TelbeTo
{
    /// <summary>
    ///卡号加密
    /// </summary>
    public class CardNoEncryptForCYVEMEX : ICardNoEncrypt
    {
        public CardNoEncryptForCYVEMEX()
        {
        }

        #region ICardNoEncrypt 成员

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="CardNo"></param>
        /// <returns></returns>
        public string Encrypt(string CardNo)
        {
            return "";
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="encryptCardNo"></param>
        /// <returns></returns>
        public string Decrypt(string encryptCardNo)
        {
            string cardNo1 = "";
            string cardNo2 = "";
            string cardNoMD51 = "";
            string cardNoMD52 = "";

            // fangShi is fixed at 2 here, so only the case 2 branch runs; the other branches run
            // only if this value is changed.
            int fangShi = 2;
            // Parts after the second '?' are ignored.
            string[] strCardNo = encryptCardNo.Split('?');
            if (strCardNo.Length < 2)
            {
                return "";
            }
                
            try
            {
                cardNo1 = strCardNo[0];
                cardNo2 = strCardNo[1];

                if (cardNo1 == "" || cardNo2 == "")
                {
                    return "";
                }

                // Drops the first character of each part; the trimmed card part is also what
                // Decrypt returns on success.
                cardNo1 = cardNo1.Substring(1, cardNo1.Length - 1);
                cardNo2 = cardNo2.Substring(1, cardNo2.Length - 1);

                switch (fangShi)
                {
                    case 0:
                        cardNoMD51 = "";
                        cardNo2 = "";
                        break;

                    case 1:
                         {
                             int num6 = cardNo1.Length;
                             for (int num5 = 1; num5 <= num6; num5++)
                             {
                                 //第ＸＸ位
                                 int num1 = this.Asc(cardNo1.Substring(num6-num5, 1));

                                int num2 = (num5-1)/2;
                                 int num3 = this.Asc(num2.ToString()) / 5;

                                 num2 = (num5 - 1) / 2;
                                 cardNoMD51 = (this.Asc(cardNo1.Substring(num6 - num5, 1)) + (this.Asc(num2.ToString()) / 5)).ToString();
                                 cardNoMD52 = cardNoMD52 + cardNoMD51;
                             }
                             break;
                         }
                    case 2:
                         {
                             int num6 = cardNo1.Length;
                             // Characters are walked from last to first: num5 = 1 reads the final
                             // character.
                             for (int num5 = 1; num5 <= num6; num5++)
                             {
                                 //第ＸＸ位
                                 int num1 = this.Asc(cardNo1.Substring(num6 - num5, 1));


                                 int num2 = (num5 - 1) / 2;
                                 int num3 = this.Asc(num2.ToString()) / 5;


                                 num2 = (num5 + 1) / 3;
                                 // Each value is the ASCII code of the character plus a quarter of
                                 // the ASCII code of the first character of (num5 + 1) / 3 written
                                 // as digits. For num5 from 1 to 10 that digit is 0 to 3 (codes
                                 // 48-51), adding 12. num5 = 11 gives "4", adding 13. num5 = 29
                                 // gives "10", whose first character '1' adds 12.
                                 num2 = this.Asc(cardNo1.Substring(num6 - num5, 1)) + (this.Asc(num2.ToString()) / 4);
                                 cardNoMD51 = num2.ToString();
                                 // Example: parts "X12" and "Y6261" give card "12". '2' (50) + 12
                                 // = 62, then '1' (49) + 12 = 61, so the check string is "6261"
                                 // and "12" is returned.
                                 cardNoMD52 = cardNoMD52 + cardNoMD51;
                             }
                              break;
                         }
                    case 4:
                         {
                             int num6 = cardNo1.Length;
                             if (num6 < 5 && Convert.ToInt16(cardNo1) <= 1000)
                             {
                                 cardNoMD52 = "";
                                 break;
                             }
                             for (int num5 = 1; num5 <= num6; num5++)
                             {
                                 int num1 = this.Asc(cardNo1.Substring(num6-num5, 1));
                                 int num2 = num5 - 1;
                                 int num3 = this.Asc(num2.ToString());
                                 int num4 = num3 / num5;
                                 cardNoMD51 = (num1 + num3 + num4).ToString();
                                 int i = 0;
                                 int num8 = 0;
                                 int num7 = cardNoMD51.Length;
                                 for (i = 0; i < num7; i++)
                                 {
                                     num8 += Convert.ToInt16(cardNoMD51.Substring(i, 1));
                                 }
                                 if (num8 > 9)
                                 {
                                     num8 -= 10;
                                 }
                                 cardNoMD52 = cardNoMD52 + num8.ToString();
                             }
                              break;
                         }
                    case 9:
                        cardNoMD51 = "";
                        break;
                }
                if (cardNoMD52 != cardNo2)
                {
                    return "";
                }
                return cardNo1;
            }
            catch
            {
                return "";
            }
           
        }
        #endregion

        //获取字符ASCII码
        private int Asc(string ch)
        {
            // ASCIIEncoding turns any character outside ASCII into '?' (63); only the first byte
            // is used.
            System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();  
            byte[] byteArray = asciiEncoding.GetBytes(ch);
            return byteArray[0]; 

        }
    }
}
