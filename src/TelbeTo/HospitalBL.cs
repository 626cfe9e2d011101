/*
 * Provides create, update, delete, lookup, count and paged queries over hospital records. Every
 * method resolves an IHospitalsDAL from the ClassBuilder singleton and returns its result
 * unchanged. Each resolution passes the base class's transfer, so the constructor used decides
 * what the lookup receives. Unlike DepartmentBL, it resolves the DAL directly rather than through
 * GetDALInstance.
 */
using System.Data;
using ZYHISDAL;
using ZYHISModel;
using ZYUtilTools;

namespace TelbeTo
{
    /// <summary>
    /// 医院信息管理业务逻辑类
    /// </summary>
    public class HospitalBL : AbstractBLL
    {
        #region 构造函数
        public HospitalBL(HISDataObj hisDataObj)
            : base(hisDataObj)
        { }

        /// <summary>
        /// Supplies the transfer that every method here passes to ClassBuilder.GetClass.
        /// </summary>
        public HospitalBL(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        { }
        #endregion
        /// <summary>
        /// 增加新医院
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AddHospital(ZYHISModel.Hospitals model)
        {
            // Resolves a new DAL for this one call. The model is not checked here, so the returned
            // boolean is whatever InsertHospital reports.
            ZYHISDAL.COMM.IHospitalsDAL dal = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ZYHISDAL.COMM.IHospitalsDAL>(this.transfer);
            return dal.InsertHospital(model);
        }


        /// <summary>
        /// Saves the changes through UpdateHospital and returns its flag; the model is not checked
        /// here.
        /// </summary>
        public bool ModiHospital(ZYHISModel.Hospitals model)
        {

            ZYHISDAL.COMM.IHospitalsDAL dal = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ZYHISDAL.COMM.IHospitalsDAL>(this.transfer);
            return dal.UpdateHospital(model);
        }

        /// <summary>
        /// Deletes by ID alone; the returned flag is whatever DeleteHospital reports.
        /// </summary>
        public bool RemoveHospital(string HospitalId)
        {
            ZYHISDAL.COMM.IHospitalsDAL dal = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ZYHISDAL.COMM.IHospitalsDAL>(this.transfer);
            return dal.DeleteHospital(HospitalId);
        }

        /// <summary>
        /// The input code goes to the DAL unchanged, and the DAL decides which hospitals match.
        /// </summary>
        public DataSet GetHospitalList(string InputCode)
        {

            ZYHISDAL.COMM.IHospitalsDAL dal = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ZYHISDAL.COMM.IHospitalsDAL>(this.transfer);
            return dal.SelectHospitalList(InputCode);
        }

        public ZYHISModel.Hospitals GetHospital(string hospitalId)
        {
            ZYHISDAL.COMM.IHospitalsDAL dal = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ZYHISDAL.COMM.IHospitalsDAL>(this.transfer);
            return dal.SelectHospital(hospitalId);
        }

        /// <summary>
        /// 根据拼音码模糊查询医院信息
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public DataSet GetHospitalByPYInput(string input)
        {
            ZYHISDAL.COMM.IHospitalsDAL dal = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ZYHISDAL.COMM.IHospitalsDAL>(this.transfer);
            return dal.SelectHospitalByPYInput(input);
        }

        /// <summary>
        /// All three hospital IDs are strings forwarded unchanged, and the DAL computes the count
        /// from them.
        /// </summary>
        public int GetHospitalCountBetweenMinMax(string pBefHospitalID, string pMinHospitalID, string pMaxHospitalID)
        {
            ZYHISDAL.COMM.IHospitalsDAL dal = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ZYHISDAL.COMM.IHospitalsDAL>(this.transfer);
            return dal.SelectHospitalCountBetweenMinMax(pBefHospitalID, pMinHospitalID, pMaxHospitalID);
        }


        /// <summary>
        /// 根据条件进行分页查询
        /// </summary>
        /// <param name="strCondition">查询条件</param>
        /// <param name="intPageSize">页面大小</param>
        /// <param name="intPageIndex">当前显示的屏幕号，从0开始</param>
        /// <returns></returns>
        public DataSet GetHospitalsDataSetByPage(string strCondition, int intPageSize, int intPageIndex)
        {
            // strCondition reaches the DAL as given, so the caller writes the condition text that
            // the paged query applies.
            ZYHISDAL.COMM.IHospitalsDAL dal = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ZYHISDAL.COMM.IHospitalsDAL>(this.transfer);
            return dal.GetHospitalsDataSetByPage(strCondition, intPageSize, intPageIndex);
        }

    }
}
