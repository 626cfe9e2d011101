/*
 * Turns a card number into a fixed-length numeric string and checks such strings back. The output
 * starts with the card number itself and continues with digits taken from an MD5 hash. The
 * constructor loads the organization code, short code and both lengths from the
 * CardNoEncryptConfig settings. Encrypt hashes those codes together with the card number. Decrypt
 * takes the leading card number back off and re-runs Encrypt on it to confirm the whole string
 * matches.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace TelbeTo
{
	/// <summary>
    ///卡号加密
	/// </summary>
	public class CardNoEncrypt : ICardNoEncrypt
	{
        //加密常量
        private const string constant = "<CARD_NO_ENCRYPT_CONSTANT>";

        //组件分隔符
        private const string separator = "";

        /// <summary>
        /// A successful constructor overwrites all four values. ShowCardNoLength is how many
        /// leading characters Decrypt treats as the card number, and CardNoEncryptLength is the
        /// length Encrypt cuts its output to.
        /// </summary>
        private string _organizationCode = "";  //机构代码         ZYXT.SYSCONFIG_MZSK，CardNoEncryptConfig  OrganCode
        private string _shortTitleCode = "";    //机构简拼
        private int _showCardNoLength = 9;      //显示卡号长度
        private int _cardNoEncryptLength = 30;  //加密后卡号长度

        //构造函数，初始化详细信息
        public CardNoEncrypt()
        {
            try
            {
                _organizationCode = ConfigMZSK.GetConfigValueForValue("CardNoEncryptConfig", "OrganCode");
                _shortTitleCode = ConfigMZSK.GetConfigValueForValue("CardNoEncryptConfig", "ShortTitleCode");
                _showCardNoLength = int.Parse(ConfigMZSK.GetConfigValueForValue("CardNoEncryptConfig", "ShowCardNoLength"));
                _cardNoEncryptLength = int.Parse(ConfigMZSK.GetConfigValueForValue("CardNoEncryptConfig", "CardNoEncryptLength"));
            }
            catch
            {
                // Any read or parse failure, such as a non-numeric length, surfaces as this one
                // exception.
                throw new Exception("初始化卡号加密信息错误！");
            }
        }

		#region ICardNoEncrypt 成员

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="CardNo"></param>
        /// <returns></returns>
		public string Encrypt(string CardNo)
		{

            //卡号加密
            
            //检查卡号
            string returnValue="";
            CardNo = CardNo.Trim();
            if (CardNo == "")
            {
                throw new Exception("卡号不能为空！");
            }
          


            // The card number appears twice, between the organization code and the short code, and
            // is followed by the constant; changing this order or any config value changes every
            // encrypted number already issued.
            string encoderStr = _organizationCode +  CardNo + _shortTitleCode + CardNo + constant;

            encoderStr = GetMD5String(encoderStr);

            //加密后卡号只能为数字，需将卡号转换每个字符的ASCII码

            char temp ;
              string strTemp = encoderStr;

            

            foreach (char ch in strTemp)
            {
                temp = ch;

                // MD5 hex text uses only 0-9 and A-F, whose character codes are 48-57 and 65-70.
                // Each hex character therefore becomes exactly two decimal digits, and the
                // 32-character hash becomes 64 digits.
                returnValue += Convert.ToInt32(temp ).ToString() ;
            }

            //加密后卡号＝卡号＋卡号HASH值

            encoderStr =   CardNo.Trim() + returnValue ;

			// Example: a 9-digit card plus 64 hash digits gives 73 characters; with length 30 the
			// result is the card followed by the first 21 hash digits. The card length plus 64
			// must reach _cardNoEncryptLength, or Substring throws.
			return encoderStr.Substring(0,_cardNoEncryptLength);
		}

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="encryptCardNo"></param>
        /// <returns></returns>
		public string Decrypt(string encryptCardNo)
        {
            int resultLength = _showCardNoLength;

            if (resultLength < 0)
            {
                return "";
            }

            // Input no longer than the card-number part returns empty without hashing.
            if (!(encryptCardNo.Length > _showCardNoLength))
            {
                return "";
            }
            else
            {
                string  resultCradNo = encryptCardNo.Substring(0, resultLength);

                //加密效验
                string resultCradNoEncrypted = Encrypt(resultCradNo);

                // The prefix is re-encrypted with the same configuration, so both the card digits
                // and the hash digits must match the input exactly.
                if (resultCradNoEncrypted == encryptCardNo)
                {
                    return  resultCradNo;
                }
                else
                {
                    return "";
                }
            }
                

        }
		#endregion

        //获取字符MD5值
        private string GetMD5String(string strData)
        {
            MD5CryptoServiceProvider md5Hash = new MD5CryptoServiceProvider();

            // Encoding.Unicode is UTF-16 little-endian, two bytes per character; another encoding
            // would change every hash.
            byte[] arrByteData = System.Text.Encoding.Unicode.GetBytes(strData);
            byte[] arrByteHash = md5Hash.ComputeHash(arrByteData, 0, arrByteData.Length);

            return ByteToHex(arrByteHash);
        }



        //将字符的MD5值转换成16进制字符串
        private string ByteToHex(byte[] bytBuf)
        {

            System.Text.StringBuilder textbuild = new System.Text.StringBuilder();

            for (int i = 0; i < bytBuf.Length; i++)
            {
                // "X2" writes each of the 16 hash bytes as two uppercase hex digits, 32 characters
                // in all.
                textbuild.Append(bytBuf[i].ToString("X2"));
            }
            return textbuild.ToString();
        }
	}
}
