/*
 * Picks the card-number codec named by the CardNoEncryptFunctions setting. An empty value or "1"
 * gives CardNoEncrypt, "101" gives CardNoEncryptForCYVEMEX, and any other value makes
 * CreateCardNoEncrypt return null.
 */
namespace TelbeTo
{
	public  class CardNoEncryptFactoryBL
	{
		public static ICardNoEncrypt CreateCardNoEncrypt()
		{
            string functionSign = ConfigMZSK.GetConfigValueForValue("CardNoEncryptConfig", "CardNoEncryptFunctions");

            ICardNoEncrypt command = null;
            switch(functionSign)
            {
                case "":
                    command = new CardNoEncrypt();
                    break;
                case "1":
                    command = new CardNoEncrypt();
                    break;
                case "101":
                    command = new CardNoEncryptForCYVEMEX();
                    break;
            }

			return command;
		}
	}
}
