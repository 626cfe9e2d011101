/*
 * Declares the contract that business classes share: a transaction and data object they carry,
 * plus data-access and dictionary lookups, optionally bound to a given transaction. It also
 * declares a card-number encrypt/decrypt pair.
 */
using ZYHISDAL;
using ZYUtilTools;

namespace TelbeTo {
    public interface IBLL {
        /// <summary>
        /// BLL层使用的事务对象
        /// </summary>
        ITransfer Transfer { get; set; }

        HISDataObj HisDataObj { get; set; }

        T GetDALInstance<T>();

        T GetDALInstance<T>(ITransfer transer);

        ZYHISDAL.DICT.IDictDAL GetDict(HisDictType dictType);

        ZYHISDAL.DICT.IDictDAL GetDict(HisDictType dictType, ITransfer transfer);
    }

    public interface ICardNoEncrypt {
        string Encrypt(string CardNo);
        string Decrypt(string encryptCardNo);
    }
}
