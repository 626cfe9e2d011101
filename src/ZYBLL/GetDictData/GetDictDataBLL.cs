/*
 * Provides dictionary and configuration maintenance operations (list, add, update, cancel or
 * delete) as thin business-layer calls. Every method first obtains a data-access implementation
 * from the base class's GetDALInstance, passing it the inherited transfer member. It then forwards
 * its arguments, usually to the DAL member of the same name, and returns that result untouched.
 * Most methods resolve ZYDAL.GetDictData.IGetDictData; the processing-idea group resolves
 * IGetProcessingIdea instead. The class declares no fields, so calls share no state of their own
 * here and can be made in any order. No method validates arguments or catches exceptions, so
 * nulls, empty strings and DAL failures reach callers exactly as the DAL produces them.
 */
using System;
using System.Data;
using TelbeTo;
using ZYUtilTools;

namespace ZYBLL.GetDictData
{
    /// <summary>
    /// Inherits GetDALInstance and the transfer member from AbstractBLL; every method below depends
    /// on both. No fields are added, so an instance keeps nothing between calls beyond what the
    /// base class holds.
    /// </summary>
    public class GetDictDataBLL : AbstractBLL
    {
        /// <summary>
        /// Hands only the HISDataObj to the base constructor. The methods still pass the base's
        /// transfer member to GetDALInstance, so what that member holds after this constructor is
        /// set entirely by AbstractBLL.
        /// </summary>
        public GetDictDataBLL(HISDataObj hisDataObj) : base(hisDataObj)
        {
        }
        /// <summary>
        /// Hands both the ITransfer and the HISDataObj to the base constructor. The transfer member
        /// that every method later passes to GetDALInstance comes through the base class, not
        /// through a field declared here.
        /// </summary>
        public GetDictDataBLL(ITransfer transfer, HISDataObj hisDataObj) : base(transfer, hisDataObj)
        {
        }

        /// <summary>
        /// 取得DICT表中指定表的最大ID值
        /// </summary>
        /// <param name="name">字段名</param>
        /// <param name="table">表名</param>
        /// <returns>最大ID编码</returns>
        public decimal GetMaxId(string name, string table)
        {
            // Resolves the IGetDictData implementation through the base class on this call. The
            // reference lives only in a local variable, so each method in the class repeats this
            // lookup before making its single forwarded call.
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // The field name and table name reach the DAL unchanged, and the decimal it produces
            // is returned without adjustment. Whatever the DAL yields for a table with no rows is
            // therefore exactly what callers receive.
            return GetDictData.GetMaxId(name, table);

        }

        /// <summary>
        /// 医护类型数据列表
        /// </summary>
        /// <returns></returns>
        public DataSet GetProfessionList()
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Returns the DataSet built by the DAL unchanged. Its tables and columns come from the
            // DAL query, so grids bound to it depend on that shape rather than on anything done in
            // this method.
            return GetDictData.GetProfessionList();
        }

        /// <summary>
        /// 增加医护类型数据
        /// </summary>
        /// <param name="name">医护类型名称</param>
        /// <param name="input_code">输入码</param>
        /// <param name="full_code">拼音码</param>
        /// <param name="order_no">序号</param>
        /// <returns>true:成功  false:失败</returns>
        public bool AddProfessionData(string name, string input_code, string full_code, string order_no)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // All four values, including order_no, are forwarded as strings, so any numeric
            // conversion of order_no happens in the DAL. The bool returned is the DAL's own
            // result, passed back as is.
            return GetDictData.AddProfessionData(name, input_code, full_code, order_no);
        }

        /// <summary>
        /// 修改医护类型数据
        /// </summary>
        /// <param name="id">ID号</param>
        /// <param name="name">医护类型名称</param>
        /// <param name="input_code">输入码</param>
        /// <param name="full_code">拼音码</param>
        /// <param name="order_no">序号</param>
        /// <returns>true:成功  false:失败</returns>
        public bool UpdateProfessionData(decimal id, string name, string input_code, string full_code, string order_no)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Takes id as a decimal, the same type GetMaxId returns, while order_no stays a string
            // as in AddProfessionData. Apart from the leading id, the arguments keep the same
            // order as the add call.
            return GetDictData.UpdateProfessionData(id, name, input_code, full_code, order_no);
        }

        /// <summary>
        /// 删除医护类型
        /// </summary>
        /// <param name="strId">ID号串</param>
        /// <returns>true:成功  false:失败</returns>
        public bool CancelProfessionData(string strId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Unlike UpdateProfessionData, which targets a decimal id, deletion takes strId as one
            // string. How that string is parsed, and what an empty string does, is decided by the
            // DAL rather than by this method.
            return GetDictData.CancelProfessionData(strId);
        }


        /// <summary>
        /// 取事件地点数据(暂时废弃)
        /// </summary>
        /// <param name="parentId">父号</param>
        /// <returns></returns>
        public DataSet GetEventPlace(int parentId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // parentId is an int here, while AddEventPlaceData and UpdateEventPlaceData take
            // parent_id as a decimal. Callers moving a parent value between these calls must
            // convert it to the type each signature expects.
            return GetDictData.GetEventPlace(parentId);
        }

        /// <summary>
        /// 增加事件地点数据(暂时废弃)
        /// </summary>
        /// <param name="name"></param>
        /// <param name="parent_id"></param>
        /// <param name="order_no"></param>
        /// <returns></returns>
        public bool AddEventPlaceData(string name, decimal parent_id, string order_no)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Forwards name, the decimal parent_id and the string order_no in that order. Because
            // name and order_no are both strings, swapping them at a call site would still
            // compile.
            return GetDictData.AddEventPlaceData(name, parent_id, order_no);
        }

        /// <summary>
        /// 修改事件地点数据(暂时废弃)
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="parent_id"></param>
        /// <param name="order_no"></param>
        /// <returns></returns>
        public bool UpdateEventPlaceData(decimal id, string name, decimal parent_id, string order_no)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // id and parent_id are both decimals in adjacent positions, so a call that swaps them
            // compiles without complaint. The remaining arguments follow the same order as
            // AddEventPlaceData.
            return GetDictData.UpdateEventPlaceData(id, name, parent_id, order_no);
        }

        /// <summary>
        /// 删除事件地点数据(暂时废弃)
        /// </summary>
        /// <param name="strId"></param>
        /// <returns></returns>
        public bool CancelEventPlaceData(string strId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // The DAL's bool comes back unchanged. No try/catch surrounds the call, so a database
            // exception reaches the caller as an exception, not as false, unless the DAL itself
            // converts it.
            return GetDictData.CancelEventPlaceData(strId);
        }

        #region [基础字典维护-班次字典表]
        /// <summary>
        /// 班次数据添加
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="order_no">自定义顺序号</param>
        /// <returns>结果</returns>
        public bool AddBanCi(string name, string order_no)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Only a name and a string order_no are forwarded. No id is supplied, so choosing the
            // new record's key is left entirely to the DAL.
            return GetDictData.AddBanCi(name, order_no);
        }
        /// <summary>
        /// 班次数据修改
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="name">名称</param>
        /// <param name="order_no">自定义顺序号</param>
        /// <returns>结果</returns>
        public bool UpdateBanCi(decimal id, string name, string order_no)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Same argument order as AddBanCi, with the decimal id placed first. The two string
            // arguments can be swapped without a compile error, so their order must match the DAL
            // signature by hand.
            return GetDictData.UpdateBanCi(id, name, order_no);
        }
        /// <summary>
        /// 取班次数据
        /// </summary>
        /// <returns>数据结果集</returns>
        public DataSet GetBanCi()
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Takes no filter, so every caller receives the same DataSet from the DAL. The add,
            // update and cancel methods in this region operate on the records it lists.
            return GetDictData.GetBanCi();
        }
        /// <summary>
        /// 删除班次数据
        /// </summary>
        /// <param name="strId">要删除Id</param>
        /// <returns>结果</returns>
        public bool CancelBanCi(string strId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Takes its target as a string strId, while UpdateBanCi takes a decimal id. A caller
            // holding only the decimal must format it as text before calling this method.
            return GetDictData.CancelBanCi(strId);
        }
        #endregion


        /// <summary>
        /// 取事件环境状况数据
        /// </summary>
        /// <returns></returns>
        public DataSet GetEventEnrironmentState()
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // The method keeps the Enrironment spelling of the DAL member it calls. Renaming one
            // side alone would break the match with IGetDictData and stop the project from
            // compiling.
            return GetDictData.GetEventEnrironmentState();
        }

        /// <summary>
        /// 增加事件环境状况数据
        /// </summary>
        /// <param name="name"></param>
        /// <param name="order_no"></param>
        /// <returns></returns>
        public bool AddEventEnrironmentStateData(string name, string order_no)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Passes name and order_no straight through. As with the other add methods here, no id
            // is supplied, so the DAL assigns the new record's key.
            return GetDictData.AddEventEnrironmentStateData(name, order_no);
        }

        /// <summary>
        /// 修改事件环境状况数据
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="order_no"></param>
        /// <returns></returns>
        public bool UpdateEventEnrironmentStateData(decimal id, string name, string order_no)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // The decimal id comes first, followed by the same two strings as the add call, in the
            // same order.
            return GetDictData.UpdateEventEnrironmentStateData(id, name, order_no);
        }

        /// <summary>
        /// 删除事件环境状况
        /// </summary>
        /// <param name="strId"></param>
        /// <returns></returns>
        public bool CancelEventEnrironmentStateData(string strId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Deletion is keyed by a string, unlike the decimal id used for updates in this group.
            // The DAL's bool is returned as is.
            return GetDictData.CancelEventEnrironmentStateData(strId);
        }

        /// <summary>
        /// 取导管名称
        /// </summary>
        /// <returns>导管名称数据</returns>
        public DataSet GetCatheterName()
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Takes no arguments; any filtering or sort order of the catheter names is set by the
            // DAL query, and the DataSet is passed back without change.
            return GetDictData.GetCatheterName();
        }

        /// <summary>
        /// 增加导管名称
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="order_no">序号</param>
        /// <returns>成功/失败</returns>
        public bool AddCatheterNameDict(string name, string order_no, string CatheterType)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // CatheterType is forwarded as the third argument, after name and order_no. All three
            // are strings, so their positions must match the DAL signature exactly, because a
            // mix-up would not be caught at compile time.
            return GetDictData.AddCatheterNameDict(name, order_no, CatheterType);
        }

        /// <summary>
        /// 修改导管名称
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="name">名称</param>
        /// <param name="order_no">序号</param>
        /// <returns>成功/失败</returns>
        public bool UpdateCatheterNameDict(decimal id, string name, string order_no, string CatheterType)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Mirrors AddCatheterNameDict with the decimal id in front. CatheterType is passed on
            // updates as well as inserts, so callers must supply it here too.
            return GetDictData.UpdateCatheterNameDict(id, name, order_no, CatheterType);
        }

        /// <summary>
        /// 删除导管名称
        /// </summary>
        /// <param name="strId">ID号</param>
        /// <returns>成功/失败</returns>
        public bool CancelCatheterNameDict(string strId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Forwards the string strId and returns the DAL's bool unchanged. No conversion or
            // splitting of the ID string happens in this class.
            return GetDictData.CancelCatheterNameDict(strId);
        }


        /// <summary>
        /// 取事件病人状态数据
        /// </summary>
        /// <returns></returns>
        public DataSet GetEventPatState(int parentId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // parentId is an int here but a decimal in AddEventPatStateData and
            // UpdateEventPatStateData. A value read from this DataSet may need converting before
            // it is passed to those methods.
            return GetDictData.GetEventPatState(parentId);
        }

        /// <summary>
        /// 取基础字典维护父类下拉选项
        /// </summary>
        /// <returns></returns>
        public DataSet GetDataDictionaryCodeSelect()
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Takes no arguments, so every caller gets the same set of parent options. Any
            // narrowing of the list has to be done by the caller on the returned DataSet.
            return GetDictData.GetDataDictionaryCodeSelect();
        }

        /// <summary>
        /// 增加事件病人状态数据
        /// </summary>
        /// <param name="name"></param>
        /// <param name="parent_id"></param>
        /// <param name="order_no"></param>
        /// <returns></returns>
        public bool AddEventPatStateData(string name, decimal parent_id, string order_no)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Forwards name, the decimal parent_id and order_no in the same order as the DAL
            // method. The two strings sit at either end, separated by the decimal.
            return GetDictData.AddEventPatStateData(name, parent_id, order_no);
        }

        /// <summary>
        /// 修改事件病人状态数据
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="parent_id"></param>
        /// <param name="order_no"></param>
        /// <returns></returns>
        public bool UpdateEventPatStateData(decimal id, string name, decimal parent_id, string order_no)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // id and parent_id are adjacent decimals, so swapping them at a call site still
            // compiles. The remaining arguments follow AddEventPatStateData's order.
            return GetDictData.UpdateEventPatStateData(id, name, parent_id, order_no);
        }

        /// <summary>
        /// 删除事件病人状态
        /// </summary>
        /// <param name="strId"></param>
        /// <returns></returns>
        public bool CancelEventPatStateData(string strId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // The string strId reaches the DAL untouched, and the DAL's bool is returned as is.
            return GetDictData.CancelEventPatStateData(strId);
        }

        /// <summary>
        /// 取所有级别名称
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllGrate()
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Uses a DAL query separate from GetEventGrate below. Both take no arguments and
            // return their DataSets unchanged, so any difference between them comes from the DAL.
            return GetDictData.GetAllGrate();
        }


        /// <summary>
        /// 取事件级别数据
        /// </summary>
        /// <returns></returns>
        public DataSet GetEventGrate()
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Takes no arguments and returns the DAL's DataSet directly; the add, update and
            // cancel methods that follow work on the records it lists.
            return GetDictData.GetEventGrate();
        }

        /// <summary>
        /// 根据二级事件类型取级别
        /// </summary>
        /// <returns></returns>
        public DataSet GetChildTextByParentId(string ParentId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // ParentId is a string here, unlike the int parentId used by several other Get methods
            // in this class, so it reaches the DAL as text with no numeric conversion.
            return GetDictData.GetChildTextByParentId(ParentId);
        }

        /// <summary>
        /// 增加事件级别数据
        /// </summary>
        /// <param name="titleName"></param>
        /// <param name="content"></param>
        /// <param name="order_no"></param>
        /// <returns></returns>
        public bool AddEventGrateData(string titleName, string content, string order_no, string remark, string isShowRemark, string timeLimit)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // isShowRemark and timeLimit are strings rather than bool or numeric types. How flags
            // and limits are encoded is therefore agreed between the caller and the DAL, not
            // enforced here.
            return GetDictData.AddEventGrateData(titleName, content, order_no, remark, isShowRemark, timeLimit);
        }

        /// <summary>
        /// 修改事件级别数据
        /// </summary>
        /// <param name="id"></param>
        /// <param name="titleName"></param>
        /// <param name="content"></param>
        /// <param name="order_no"></param>
        /// <returns></returns>
        public bool UpdateEventGrateData(decimal id, string titleName, string content, string order_no, string remark, string isShowRemark, string timeLimit)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Seven arguments in the same order as AddEventGrateData, with the decimal id first.
            // Six of them are strings, so positions must be kept in step with the DAL signature by
            // hand.
            return GetDictData.UpdateEventGrateData(id, titleName, content, order_no, remark, isShowRemark, timeLimit);
        }

        /// <summary>
        /// 删除事件级别
        /// </summary>
        /// <param name="strId"></param>
        /// <returns></returns>
        public bool CancelEventGrateData(string strId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Forwards the string strId and returns the DAL's bool. Exceptions from the DAL are
            // not caught here.
            return GetDictData.CancelEventGrateData(strId);
        }

        /// <summary>
        /// 取事件类型数据
        /// </summary>
        /// <returns></returns>
        public DataSet GetEventType(int parentId, string selCardType)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Filters by both an int parentId and a selCardType string. GetEventTypeParent accepts
            // the same pair, so a caller can query child entries and parent entries with identical
            // arguments.
            return GetDictData.GetEventType(parentId, selCardType);
        }

        /// <summary>
        /// 取事件类型父类数据
        /// </summary>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public DataSet GetEventTypeParent(int parentId, string selCardType)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Takes the same int-and-string pair as GetEventType but calls a different DAL query.
            // The DataSet comes back unchanged.
            return GetDictData.GetEventTypeParent(parentId, selCardType);
        }

        /// <summary>
        /// 增加事件类型数据(护士,医生,后勤,会诊,医务)
        /// </summary>
        /// <param name="name"></param>
        /// <param name="parent_id"></param>
        /// <param name="order_no"></param>
        /// <param name="selCardTypeHtml"></param>
        /// <param name="processDeptName"></param>
        /// <param name="processDeptId"></param>
        /// <returns></returns>
        public bool AddEventTypeData(string name, decimal parent_id, string order_no, string selCardTypeHtml, string processDeptName, string processDeptId, string CardRoute)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Seven values are forwarded, with processDeptName and processDeptId as separate
            // strings. This method does not cross-check them, so keeping a department's name and
            // id consistent is the caller's responsibility. CardRoute goes last.
            return GetDictData.AddEventTypeData(name, parent_id, order_no, selCardTypeHtml, processDeptName, processDeptId, CardRoute);
        }

        /// <summary>
        /// 修改事件类型(护士,医生,后勤,会诊,医务)
        /// </summary>
        /// <returns></returns>
        public bool UpdateEventTypeData(decimal id, string name, decimal parent_id, string order_no, string selCardTypeHtml, string processDeptName, string processDeptId, string CardRoute)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Eight arguments in the same order as AddEventTypeData, with the decimal id placed
            // first. Every value after parent_id is a string, so a misplaced argument still
            // compiles.
            return GetDictData.UpdateEventTypeData(id, name, parent_id, order_no, selCardTypeHtml, processDeptName, processDeptId, CardRoute);
        }

        /// <summary>
        /// 修改事件类型处理科室(护士,医生,后勤,会诊,医务)
        /// </summary>
        /// <param name="strId"></param>
        /// <param name="selCardType"></param>
        /// <param name="processDeptNameS"></param>
        /// <param name="processDeptIdS"></param>
        /// <returns></returns>
        public bool UpdateEventTypeDataPL(string strId, string selCardType, string processDeptNameS, string processDeptIdS, string oldSelCardType)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Unlike UpdateEventTypeData, the target is given as a string strId, and both
            // selCardType and oldSelCardType are passed. The DAL decides how the old and new card
            // types are used; this method passes them through unchanged.
            return GetDictData.UpdateEventTypeDataPL(strId, selCardType, processDeptNameS, processDeptIdS, oldSelCardType);
        }


        /// <summary>
        /// 修改后勤不良事件类型科室
        /// </summary>
        /// <param name="strId"></param>
        /// <param name="processDeptNameS"></param>
        /// <param name="processDeptIdS"></param>
        /// <returns></returns>
        public bool UpdateALogisticsAdverseDataPL(string strId, string processDeptNameS, string processDeptIdS)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Takes a string strId and the processDeptNameS and processDeptIdS strings. Unlike
            // UpdateEventTypeDataPL, no card type is forwarded.
            return GetDictData.UpdateALogisticsAdverseDataPL(strId, processDeptNameS, processDeptIdS);
        }

        /// <summary>
        /// 修改后勤行政后勤不良事件类型科室
        /// </summary>
        /// <param name="strId"></param>
        /// <param name="processDeptNameS"></param>
        /// <param name="processDeptIdS"></param>
        /// <returns></returns>
        public bool UpdateALogisticsXzhqAdverseDataPL(string strId, string processDeptNameS, string processDeptIdS)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Same three string arguments as UpdateALogisticsAdverseDataPL but calls a separate
            // DAL member, so the two can act on different data while sharing one signature.
            return GetDictData.UpdateALogisticsXzhqAdverseDataPL(strId, processDeptNameS, processDeptIdS);
        }

        /// <summary>
        /// 删除事件类型(护士,医生,后勤,会诊,医务)
        /// </summary>
        /// <param name="strId"></param>
        /// <returns></returns>
        public bool CancelEventTypeData(string strId, string selCardTypeHtml)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Deletion also forwards selCardTypeHtml. The DAL therefore receives the card type
            // along with strId, and this method does not interpret either value.
            return GetDictData.CancelEventTypeData(strId, selCardTypeHtml);
        }

        /// <summary>
        /// 取后勤不良事件类型数据
        /// </summary>
        /// <param name="parent_id">父级ID</param>
        /// <returns>数据结果集</returns>
        public DataSet GetALogisticsEventType(string parent_id)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // parent_id is taken as a string, not the int used by GetEventType. It reaches the DAL
            // as text.
            return GetDictData.GetALogisticsEventType(parent_id);
        }

        /// <summary>
        /// 取后勤不良事件类型数据
        /// </summary>
        /// <param name="parent_id">子级ID</param>
        /// <returns>数据结果集</returns>
        public DataSet GetALogisticsChildEventType(string parent_id)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Takes a string parent_id like GetALogisticsEventType but calls a different DAL
            // query. The DataSet is returned unchanged.
            return GetDictData.GetALogisticsChildEventType(parent_id);
        }

        /// <summary>
        /// 取事件种类数据(暂时废弃)
        /// </summary>
        /// <returns></returns>
        public DataSet GetEventCase(int parentId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // parentId is an int here, while the add and update methods of this group take
            // parent_id as a decimal.
            return GetDictData.GetEventCase(parentId);
        }

        /// <summary>
        /// 增加事件种类数据(暂时废弃)
        /// </summary>
        /// <param name="name"></param>
        /// <param name="parent_id"></param>
        /// <param name="order_no"></param>
        /// <returns></returns>
        public bool AddEventCaseData(string name, decimal parent_id, string order_no)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Forwards name, the decimal parent_id and order_no in the DAL's order. No id is
            // supplied, so the key of the new record is chosen by the DAL.
            return GetDictData.AddEventCaseData(name, parent_id, order_no);
        }

        /// <summary>
        /// 修改事件种类数据(暂时废弃)
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="parent_id"></param>
        /// <param name="order_no"></param>
        /// <returns></returns>
        public bool UpdateEventCaseData(decimal id, string name, decimal parent_id, string order_no)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // id and parent_id are both decimals side by side, so a call that swaps them compiles.
            return GetDictData.UpdateEventCaseData(id, name, parent_id, order_no);
        }

        /// <summary>
        /// 删除事件种类(暂时废弃)
        /// </summary>
        /// <param name="strId"></param>
        /// <returns></returns>
        public bool CancelEventCaseData(string strId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // The string strId goes through unchanged, and the DAL's bool is returned as is.
            return GetDictData.CancelEventCaseData(strId);
        }

        /// <summary>
        /// 取基础字典维护父类下拉选项
        /// </summary>
        /// <returns></returns>
        public DataSet GetBasisDictAuto(int parentId, string dictionaryName)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Combines an int parentId with a dictionaryName string. Both reach the DAL without
            // conversion, and the DataSet comes back unchanged.
            return GetDictData.GetBasisDictAuto(parentId, dictionaryName);
        }

        /// <summary>
        /// 取基础字典维护父类下拉选项
        /// </summary>
        /// <returns></returns>
        public DataSet GetBasisDictAutoParent(int parentId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Takes only the int parentId, unlike GetBasisDictAuto, which also takes a
            // dictionaryName.
            return GetDictData.GetBasisDictAutoParent(parentId);
        }

        /// <summary>
        /// 增加基础字典表数据
        /// </summary>
        /// <param name="Did"></param>
        /// <param name="Id"></param>
        /// <param name="Name"></param>
        /// <param name="Pname"></param>
        /// <param name="FPname"></param>
        /// <returns></returns>
        public bool AddBasisDictData(string Did, string Id, string Name, string Pname, string FPname)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Five-string overload. C# chooses it when five arguments are supplied, and it
            // forwards all five, including Did and FPname, to the DAL overload of the same arity.
            return GetDictData.AddBasisDictData(Did, Id, Name, Pname, FPname);
        }

        /// <summary>
        /// 增加基础字典表数据
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="name"></param>
        /// <param name="Pname"></param>
        /// <returns></returns>
        public bool AddBasisDictData(string Id, string name, string Pname)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Three-string overload, chosen when exactly Id, name and Pname are supplied. It calls
            // the DAL's three-argument AddBasisDictData, so the two overloads may reach different
            // DAL code.
            return GetDictData.AddBasisDictData(Id, name, Pname);
        }

        /// <summary>
        /// 增加基础字典表数据
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="name"></param>
        /// <param name="Pname"></param>
        /// <returns></returns>
        public bool AddBasisDictDataChild(string Id, string name, string Pname, string SP)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Takes the same three values as the three-string AddBasisDictData plus SP, and
            // forwards them to a separately named DAL method rather than an overload.
            return GetDictData.AddBasisDictDataChild(Id, name, Pname, SP);
        }

        /// <summary>
        /// 修改基础字典表数据
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="name"></param>
        /// <param name="Pname"></param>
        /// <returns></returns>
        public bool UpdateBasisDictData(string Id, string name, string Pname)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // All three values are strings, Id included. This differs from the decimal ids used by
            // most Update methods here, so no numeric conversion happens before the DAL.
            return GetDictData.UpdateBasisDictData(Id, name, Pname);
        }

        /// <summary>
        /// 删除基础字典表数据
        /// </summary>
        /// <param name="strId"></param>
        /// <returns></returns>
        public bool CancelBasisDictData(string strId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // The string strId is passed on as is. No conversion to the string Id format used by
            // the add and update calls happens here.
            return GetDictData.CancelBasisDictData(strId);
        }


        /// <summary>
        /// 取医务人员数据(暂时废弃)
        /// </summary>
        /// <returns></returns>
        public DataSet GetPersonPosition()
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Takes no arguments and returns the DAL's DataSet unchanged.
            return GetDictData.GetPersonPosition();
        }

        /// <summary>
        /// 增加医务人员数据(暂时废弃)
        /// </summary>
        /// <param name="name"></param>
        /// <param name="order_no"></param>
        /// <returns></returns>
        public bool AddPersonPositionData(string name, string order_no)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Only name and order_no are forwarded; the DAL assigns everything else, including the
            // key.
            return GetDictData.AddPersonPositionData(name, order_no);
        }

        /// <summary>
        /// 修改医务人员数据(暂时废弃)
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="order_no"></param>
        /// <returns></returns>
        public bool UpdatePersonPositionData(decimal id, string name, string order_no)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // The decimal id comes first, followed by the two strings in the add call's order.
            return GetDictData.UpdatePersonPositionData(id, name, order_no);
        }

        /// <summary>
        /// 删除医务人员数据(暂时废弃)
        /// </summary>
        /// <param name="strId"></param>
        /// <returns></returns>
        public bool CancelPersonPositionData(string strId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Forwards strId and returns the DAL's bool. Exceptions are not caught here.
            return GetDictData.CancelPersonPositionData(strId);
        }


        /// <summary>
        /// 取院内职位数据
        /// </summary>
        /// <returns></returns>
        public DataSet GetHospitalPosition(int parentId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // parentId is an int, while AddHospitalPositionData and UpdateHospitalPositionData
            // take parent_id as a decimal. Convert when moving a value between them.
            return GetDictData.GetHospitalPosition(parentId);
        }

        /// <summary>
        /// 增加院内职位数据
        /// </summary>
        /// <param name="name"></param>
        /// <param name="order_no"></param>
        /// <returns></returns>
        public bool AddHospitalPositionData(string name, decimal parent_id, string order_no)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // parent_id sits between name and order_no. It is forwarded as a decimal, as this
            // signature declares.
            return GetDictData.AddHospitalPositionData(name, parent_id, order_no);
        }

        /// <summary>
        /// 修改院内职位数据
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="order_no"></param>
        /// <returns></returns>
        public bool UpdateHospitalPositionData(decimal id, string name, decimal parent_id, string order_no)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // id and parent_id are both decimals in the first and third positions, with name
            // between them, and all four go to the DAL unchanged.
            return GetDictData.UpdateHospitalPositionData(id, name, parent_id, order_no);
        }

        /// <summary>
        /// 删除院内职位数据
        /// </summary>
        /// <param name="strId"></param>
        /// <returns></returns>
        public bool CancelHospitalPositionData(string strId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // The string strId is forwarded unchanged, and the DAL's bool is returned.
            return GetDictData.CancelHospitalPositionData(strId);
        }


        /// <summary>
        /// 取人员状态数据
        /// </summary>
        /// <returns></returns>
        public DataSet GetPersonState()
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Takes no arguments; the DataSet returned lists the records the add, update and
            // cancel methods of this group act on.
            return GetDictData.GetPersonState();
        }

        /// <summary>
        /// 增加人员状态数据
        /// </summary>
        /// <param name="name"></param>
        /// <param name="order_no"></param>
        /// <returns></returns>
        public bool AddPersonStateData(string name, string order_no)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // name and order_no are both strings, so a swapped call compiles and reaches the DAL
            // in the wrong positions.
            return GetDictData.AddPersonStateData(name, order_no);
        }

        /// <summary>
        /// 修改人员状态数据
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="order_no"></param>
        /// <returns></returns>
        public bool UpdatePersonStateData(decimal id, string name, string order_no)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Same two strings as the add call, preceded by the decimal id.
            return GetDictData.UpdatePersonStateData(id, name, order_no);
        }

        /// <summary>
        /// 删除人员状态数据
        /// </summary>
        /// <param name="strId"></param>
        /// <returns></returns>
        public bool CancelPersonStateData(string strId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Forwards strId and returns the DAL's bool unchanged.
            return GetDictData.CancelPersonStateData(strId);
        }


        /// <summary>
        /// 取不良事件分类数据
        /// </summary>
        /// <returns>不良事件数据集</returns>
        public DataSet GetAdverseEventDict()
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Takes no arguments and returns the DataSet built by the DAL as is.
            return GetDictData.GetAdverseEventDict();
        }

        /// <summary>
        /// 增加不良事件分类
        /// </summary>
        /// <param name="name">增加名称</param>
        /// <param name="input_code">输入码</param>
        /// <param name="order_no">序号</param>
        /// <returns>true:成功 false:失败</returns>
        public bool AddAdverseEventDictData(string name, string input_code, string order_no)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Forwards name, input_code and order_no, all strings. Unlike AddProfessionData, no
            // separate full_code is passed.
            return GetDictData.AddAdverseEventDictData(name, input_code, order_no);
        }

        /// <summary>
        /// 修改不良事件分类
        /// </summary>
        /// <param name="id">修改ID</param>
        /// <param name="name">增加名称</param>
        /// <param name="input_code">输入码</param>
        /// <param name="order_no">序号</param>
        /// <returns>true:成功 false:失败</returns>
        public bool UpdateAdverseEventDictData(decimal id, string name, string input_code, string order_no)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // The decimal id comes first, followed by the three strings in the same order as
            // AddAdverseEventDictData.
            return GetDictData.UpdateAdverseEventDictData(id, name, input_code, order_no);
        }

        /// <summary>
        /// 删除不良事件分类
        /// </summary>
        /// <param name="strId">要删除的ID字符串</param>
        /// <returns>true:成功 false:失败</returns>
        public bool CancelAdverseEventDictData(string strId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // The ID string goes to the DAL unchanged. Whether it holds one id or several is up to
            // the caller and the DAL.
            return GetDictData.CancelAdverseEventDictData(strId);
        }


        /// <summary>
        /// 取事件处理结果数据
        /// </summary>
        /// <returns></returns>
        public DataSet GetProcessResult()
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Takes no arguments; the DataSet comes back unchanged from the DAL.
            return GetDictData.GetProcessResult();
        }

        /// <summary>
        /// 增加事件处理结果数据
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool AddProcessResultData(string name)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Only name is forwarded. This group carries no order_no, unlike most add methods in
            // this class, so any ordering of the records comes from the DAL.
            return GetDictData.AddProcessResultData(name);
        }

        /// <summary>
        /// 修改事件处理结果数据
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool UpdateProcessResultData(decimal id, string name)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Takes the decimal id and the name only, matching AddProcessResultData's single
            // value.
            return GetDictData.UpdateProcessResultData(id, name);
        }

        /// <summary>
        /// 删除事件处理结果
        /// </summary>
        /// <param name="strId"></param>
        /// <returns></returns>
        public bool CancelProcessResultData(string strId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Forwards strId and returns the DAL's bool. Exceptions from the DAL propagate.
            return GetDictData.CancelProcessResultData(strId);
        }


        /// <summary>
        /// 取后勤不良事件数据
        /// </summary>
        /// <returns></returns>
        public DataSet GetALogisticsAdverseEvent()
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Takes no arguments and returns the DAL's DataSet. The update, add and cancel methods
            // below work on the entries it lists.
            return GetDictData.GetALogisticsAdverseEvent();
        }

        /// <summary>
        /// 修改后勤不良事件类型
        /// </summary>
        /// <param name="AlogId"></param>
        /// <param name="AlogName"></param>
        /// <param name="AlogOrderNo"></param>
        /// <param name="processDeptName"></param>
        /// <param name="processDeptId"></param>
        /// <returns></returns>
        public bool UpdateALogisticsAdverseData(string AlogId, string AlogName, string AlogOrderNo, string processDeptName, string processDeptId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // AlogId is a string, not the decimal id used by most Update methods here, and
            // AlogOrderNo is a string too. All five values reach the DAL unconverted.
            return GetDictData.UpdateALogisticsAdverseData(AlogId, AlogName, AlogOrderNo, processDeptName, processDeptId);
        }

        /// <summary>
        /// 增加后勤不良事件类型
        /// </summary>
        /// <param name="AlogName"></param>
        /// <param name="AlogOrderNo"></param>
        /// <param name="processDeptName"></param>
        /// <param name="processDeptId"></param>
        /// <returns></returns>
        public bool AddALogisticsAdverseData(string AlogName, string AlogOrderNo, string processDeptName, string processDeptId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Same values as UpdateALogisticsAdverseData without the leading AlogId, so the DAL
            // assigns the new entry's key.
            return GetDictData.AddALogisticsAdverseData(AlogName, AlogOrderNo, processDeptName, processDeptId);
        }

        /// <summary>
        /// 删除后勤不良事件类型
        /// </summary>
        /// <param name="strId"></param>
        /// <returns></returns>
        public bool CancelALogisticsAdverseData(string strId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // The string strId is forwarded and the DAL's bool returned. Nothing here relates it
            // to the AlogId format used by the update call.
            return GetDictData.CancelALogisticsAdverseData(strId);
        }

        /// <summary>
        /// 血制品名称--查询
        /// </summary>
        /// <returns>血制品名称数据</returns>
        public DataSet GetBloodPreparationNameDict()
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Takes no arguments and returns the DataSet unchanged.
            return GetDictData.GetBloodPreparationNameDict();
        }

        /// <summary>
        /// 血制品名称--添加
        /// </summary>
        /// <param name="name">名称</param>
        /// <returns>添加结果</returns>
        public bool AddBloodPreparationNameData(string name)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Only name is forwarded, although UpdateBloodPreparationNameData also accepts
            // input_code and order_no. A new record therefore gets those two values from the DAL,
            // and they can be set later through the update call.
            return GetDictData.AddBloodPreparationNameData(name);
        }

        /// <summary>
        /// 血制品名称--修改
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="input_code">输入码</param>
        /// <param name="order_no">排序号</param>
        /// <returns>修改结果</returns>
        public bool UpdateBloodPreparationNameData(decimal id, string name, string input_code, string order_no)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // The decimal id comes first, then name, input_code and order_no, all passed as
            // strings.
            return GetDictData.UpdateBloodPreparationNameData(id, name, input_code, order_no);
        }

        /// <summary>
        /// 血制品名称--删除
        /// </summary>
        /// <param name="strId">ID串</param>
        /// <returns>删除结果</returns>
        public bool CancelBloodPreparationNameData(string strId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Forwards the ID string and returns the DAL's bool as is.
            return GetDictData.CancelBloodPreparationNameData(strId);
        }

        /// <summary>
        /// 取用户权限数据
        /// </summary>
        /// <param name="userNameAndCode">用户姓名或代码串</param>
        /// <returns>数据结果集</returns>
        public DataSet GetUserPermission(string userNameAndCode)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // userNameAndCode is one string that may carry a name or a code; the DAL decides how
            // to match it, and the resulting DataSet is returned unchanged.
            return GetDictData.GetUserPermission(userNameAndCode);
        }

        /// <summary>
        /// 操作用户权限
        /// </summary>
        /// <param name="userId">用户Id</param>
        /// <param name="userPermission">用户权限</param>
        /// <param name="userLeveldisc">用户权限描述</param>
        /// <param name="deptcode">部门代码</param>
        /// <param name="userName">姓名</param>
        /// <param name="PER_DEPT_NAME">用户科室名称</param>
        ///  <param name="PER_DEPT">用户科室ID</param>
        /// <returns>操作结果true/false</returns>
        public bool OperateUserPermission(string userId, string userPermission, string userLeveldisc, string deptcode, string userName, string PER_DEPT_NAME, string PER_DEPT, string ChargeNurse, string CHARGE_DEPT_ID, string CHARGE_DEPT_NAME, string CHARGET_DEPT)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Eleven-string overload, chosen by argument count. It forwards the ChargeNurse and
            // CHARGE_* values along with the user and department fields to the DAL's matching
            // overload.
            return GetDictData.OperateUserPermission(userId, userPermission, userLeveldisc, deptcode, userName, PER_DEPT_NAME, PER_DEPT, ChargeNurse, CHARGE_DEPT_ID, CHARGE_DEPT_NAME, CHARGET_DEPT);
        }

        /// <summary>
        /// 操作用户权限
        /// </summary>
        /// <param name="userId">用户Id</param>
        /// <param name="userPermission">用户权限</param>
        /// <param name="userLeveldisc">用户权限描述</param>
        /// <param name="deptcode">部门代码</param>
        /// <param name="userName">姓名</param>
        /// <param name="PER_DEPT_NAME">用户科室名称</param>
        ///  <param name="PER_DEPT">用户科室ID</param>
        /// <returns>操作结果true/false</returns>
        public bool OperateUserPermission(string userId, string userPermission, string userLeveldisc, string deptcode, string userName, string PER_DEPT_NAME, string PER_DEPT, string oldPermissionID)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Eight-string overload. Instead of the ChargeNurse and CHARGE_* values it carries
            // oldPermissionID, so C# routes a call here only when exactly eight arguments are
            // given.
            return GetDictData.OperateUserPermission(userId, userPermission, userLeveldisc, deptcode, userName, PER_DEPT_NAME, PER_DEPT, oldPermissionID);
        }

        /// <summary>
        /// 添加用户权限
        /// </summary>
        /// <param name="userId">用户Id</param>
        /// <param name="userPermission">用户权限</param>
        /// <param name="userLeveldisc">用户权限描述</param>
        /// <param name="deptcode">部门代码</param>
        /// <param name="userName">姓名</param>
        /// <param name="PER_DEPT_NAME">用户科室名称</param>
        ///  <param name="PER_DEPT">用户科室ID</param>
        /// <returns>操作结果true/false</returns>
        public bool AddDataUserPermission(string userId, string userPermission, string userLeveldisc, string deptcode, string userName, string HOSPITALID, string PER_DEPT_NAME, string PER_DEPT, string ChargeNurse, string CHARGE_DEPT_ID, string CHARGE_DEPT_NAME, string CHARGET_DEPT)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            DateTime dt = DataBaseInfo.GetDataBaseNow(); //获取数据库服务器时间
            // Twelve strings in a fixed order, with HOSPITALID placed between userName and
            // PER_DEPT_NAME, unlike the OperateUserPermission overloads. Because every argument is
            // a string, a misplaced value compiles and reaches the DAL in the wrong position.
            return GetDictData.AddDataUserPermission(userId, userPermission, userLeveldisc, deptcode, userName, HOSPITALID, PER_DEPT_NAME, PER_DEPT, ChargeNurse, CHARGE_DEPT_ID, CHARGE_DEPT_NAME, CHARGET_DEPT);
        }

        /// <summary>
        /// 删除用户权限
        /// </summary>
        /// <param name="userId">用户Id</param>
        /// <returns>操作结果true/false</returns>
        public bool DeleteUserPermission(string userId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Only userId is forwarded, so the DAL decides the scope of the removal.
            // DeleteUserPermissionS below also takes a permissionId.
            return GetDictData.DeleteUserPermission(userId);
        }

        /// <summary>
        /// Forwards permissionId along with userId, so the DAL receives both the user and a
        /// specific permission. It returns the DAL's bool unchanged.
        /// </summary>
        public bool DeleteUserPermissionS(string userId, string permissionId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            return GetDictData.DeleteUserPermissionS(userId, permissionId);
        }

        /// <summary>
        /// Takes no arguments, resolves IGetDictData like the other methods, and returns the DAL's
        /// DataSet unchanged.
        /// </summary>
        public DataSet GetHeadDeptmentData()
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            return GetDictData.GetHeadDeptmentData();
        }

        /// <summary>
        /// 不良事件科室配置添加
        /// </summary>
        /// <param name="deptCode"></param>
        /// <param name="deptName"></param>
        /// <param name="inputCode"></param>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public bool AddHeadDeptment(string deptCode, string deptName, string inputCode, decimal orderNo)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // orderNo is a decimal here, while most add methods in this class take order_no as a
            // string. Callers must pass a numeric value rather than text.
            return GetDictData.AddHeadDeptment(deptCode, deptName, inputCode, orderNo);
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="deptCode"></param>
        /// <returns></returns>
        public bool CancelHeadDeptment(string deptCode)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // Cancellation is keyed by deptCode rather than by a numeric id, matching the key
            // accepted by ExistHeadDeptment.
            return GetDictData.CancelHeadDeptment(deptCode);
        }

        /// <summary>
        /// 是否存在
        /// </summary>
        /// <param name="deptCode"></param>
        /// <returns></returns>
        public bool ExistHeadDeptment(string deptCode)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // Returns the DAL's bool for deptCode. Callers can check it before calling
            // AddHeadDeptment, but this class does not enforce that order; the two calls are
            // independent.
            return GetDictData.ExistHeadDeptment(deptCode);
        }

        /// <summary>
        /// 不良事件列
        /// </summary>
        /// <param name="AdverseEventType"></param>
        /// <returns></returns>
        public DataSet GetAdverseEventDefind(String AdverseEventType)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // The AdverseEventType string reaches the DAL unchanged, and the DataSet returned
            // depends on that value.
            return GetDictData.GetAdverseEventDefind(AdverseEventType);
        }

        /// <summary>
        /// 取后勤不良事件类型数据
        /// </summary>
        /// <returns></returns>
        public DataSet GetAdverseEventGridList()
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Takes no arguments and returns the DataSet for the name update and delete calls that
            // follow.
            return GetDictData.GetAdverseEventGridList();
        }
        /// <summary>
        /// 修改不良事件名称
        /// </summary>
        /// <returns></returns>
        public bool UpdateAdverseEventName(string AdverseEventId, string AdverseEventName)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Both the id and the new name are strings, so swapping them at a call site compiles.
            return GetDictData.UpdateAdverseEventName(AdverseEventId, AdverseEventName);
        }
        /// <summary>
        /// 删除不良事件类型
        /// </summary>
        /// <param name="AdverseEventId"></param>
        /// <returns></returns>
        public bool DeleteAdverseEventName(string AdverseEventId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // Forwards the string AdverseEventId and returns the DAL's bool unchanged.
            return GetDictData.DeleteAdverseEventName(AdverseEventId);
        }


        /// <summary>
        /// 新增科室权限
        /// </summary>
        /// <param name="LoginDeptId"></param>
        /// <param name="str_menu_id"></param>
        /// <returns></returns>
        public bool InsertDeptPermList(string LoginDeptId, string str_menu_id)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // Passes the department id and the str_menu_id string to the DAL. How several menu ids
            // are packed into that one string is agreed between the caller and the DAL.
            return GetDictData.InsertDeptPermList(LoginDeptId, str_menu_id);
        }

        /// <summary>
        /// 删除科室权限
        /// </summary>
        /// <param name="LoginDeptId"></param>
        /// <returns></returns>
        public bool DeleteDeptPermList(string LoginDeptId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // Takes only LoginDeptId, so the DAL receives no menu id and decides what to remove
            // for that department.
            return GetDictData.DeleteDeptPermList(LoginDeptId);
        }

        /// <summary>
        /// 查询是否存在
        /// </summary>
        /// <param name="LoginDeptId"></param>
        /// <returns></returns>
        public DataSet SearchDeptPermList(string LoginDeptId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // Forwards to the DAL's JudgeExist, not to a member named SearchDeptPermList, and
            // returns its DataSet. A caller testing existence has to inspect the rows of the
            // result itself.
            return GetDictData.JudgeExist(LoginDeptId);
        }
        /// <summary>
        /// 行政后勤维修维护人员添加
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="userName"></param>
        /// <param name="deptName"></param>
        /// <param name="deptId"></param>
        /// <param name="userTelNo"></param>
        /// <param name="userMessageType"></param>
        /// <returns></returns>
        public bool AddMainteTelephone(string userName, string userId, string deptName, string deptId, string userTelNo, string userMessageType)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // The first parameter is userName and the second userId, while UpdateMainteTelephone
            // takes userId first. Since both are strings, each call must follow its own signature.
            return GetDictData.AddMainteTelephone(userName, userId, deptName, deptId, userTelNo, userMessageType);

        }
        /// <summary>
        /// 行政后勤维修维护人员查询
        /// </summary>
        /// <param name="strSql"></param>
        /// <returns></returns>
        public DataSet GetUserListTelPhone(string strSql)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            return GetDictData.GetUserListTelPhone(strSql);

        }
        /// <summary>
        /// 行政后勤维修维护人员修改
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="userName"></param>
        /// <param name="deptName"></param>
        /// <param name="deptId"></param>
        /// <param name="userTelNo"></param>
        /// <param name="userMessageType"></param>
        /// <returns></returns>
        public bool UpdateMainteTelephone(string userId, string userName, string deptName, string deptId, string userTelNo, string userMessageType)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // userId comes first here, the reverse of AddMainteTelephone's order, and all six
            // strings go to the DAL unchanged.
            return GetDictData.UpdateMainteTelephone(userId, userName, deptName, deptId, userTelNo, userMessageType);

        }
        /// <summary>
        /// 行政后勤维修维护人员删除
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public bool DeleteMainteTelephone(string userId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // Only userId is forwarded; the DAL's bool is returned as is.
            return GetDictData.DeleteMainteTelephone(userId);

        }

        /// <summary>
        /// 行政后勤不良事件模块功能
        /// </summary>
        /// <returns></returns>
        public DataSet GetAdverseEventXzhqEvent()
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // Takes no arguments and returns the DataSet unchanged.
            return GetDictData.GetAdverseEventXzhqEvent();
        }

        /// <summary>
        /// 行政后勤不良事件模块功能
        /// </summary>
        /// <param name="AlogId"></param>
        /// <param name="AlogName"></param>
        /// <param name="AlogOrderNo"></param>
        /// <param name="processDeptName"></param>
        /// <param name="processDeptId"></param>
        /// <returns></returns>
        public bool UpdateALogisticsAdverseXzhqData(string AlogId, string AlogName, string AlogOrderNo, string processDeptName, string processDeptId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // Same five string parameters as UpdateALogisticsAdverseData but calls the separate
            // Xzhq DAL member.
            return GetDictData.UpdateALogisticsAdverseXzhqData(AlogId, AlogName, AlogOrderNo, processDeptName, processDeptId);
        }

        /// <summary>
        /// 增加行政后勤模块功能
        /// </summary>
        /// <param name="AlogName"></param>
        /// <param name="selXzhqParentId"></param>
        /// <param name="AlogOrderNo"></param>
        /// <param name="processDeptName"></param>
        /// <param name="processDeptId"></param>
        /// <returns></returns>
        public bool AddALogisticsAdverseXzhqData(string AlogName, string selXzhqParentId, string AlogOrderNo, string processDeptName, string processDeptId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // Carries selXzhqParentId in second position, which the matching update call does not
            // accept, so the parent value is sent to the DAL only when an entry is added.
            return GetDictData.AddALogisticsAdverseXzhqData(AlogName, selXzhqParentId, AlogOrderNo, processDeptName, processDeptId);
        }

        /// <summary>
        /// 行政后勤不良事件模块功能
        /// </summary>
        /// <param name="strId"></param>
        /// <returns></returns>
        public bool CancelALogisticsXzhqAdverseData(string strId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // Forwards strId to the Xzhq cancel member, not to CancelALogisticsAdverseData. The
            // bool is returned unchanged.
            return GetDictData.CancelALogisticsXzhqAdverseData(strId);
        }


        /// <summary>
        /// 取处理意见(根据科室)
        /// </summary>
        /// <param name="deptname"></param>
        /// <returns></returns>
        public DataSet GetProcessingIdeaByDept(string deptname)
        {
            // Resolves IGetProcessingIdea instead of IGetDictData through the same base-class
            // GetDALInstance and transfer member. This group of five methods works against that
            // interface.
            ZYDAL.GetDictData.IGetProcessingIdea GetProcessingIdea = this.GetDALInstance<ZYDAL.GetDictData.IGetProcessingIdea>(transfer);

            return GetProcessingIdea.GetProcessingIdeaByDept(deptname);
        }

        /// <summary>
        /// 取处理意见
        /// </summary>
        /// <returns></returns>
        public DataSet GetProcessingIdea()
        {
            ZYDAL.GetDictData.IGetProcessingIdea GetProcessingIdea = this.GetDALInstance<ZYDAL.GetDictData.IGetProcessingIdea>(transfer);

            // Takes no arguments, unlike GetProcessingIdeaByDept, which narrows the result by
            // department name.
            return GetProcessingIdea.GetProcessingIdea();
        }

        /// <summary>
        /// 增加处理意见
        /// </summary>
        /// <returns></returns>
        public bool AddProcessIdea(string ideaid, string ideaname, string processideatext, string deptname, string deptid, string usestate)
        {
            ZYDAL.GetDictData.IGetProcessingIdea GetProcessingIdea = this.GetDALInstance<ZYDAL.GetDictData.IGetProcessingIdea>(transfer);
            DateTime dt = DataBaseInfo.GetDataBaseNow(); //获取数据库服务器时间

            // ideaid is supplied by the caller rather than generated here, and all six values,
            // usestate included, are strings passed to the DAL unchanged.
            return GetProcessingIdea.AddProcessIdea(ideaid, ideaname, processideatext, deptname, deptid, usestate);
        }

        /// <summary>
        /// 修改处理意见
        /// </summary>
        /// <returns></returns>
        public bool UpdateProcessingIdea(string ideaid, string ideaname, string processideatext, string deptname, string deptid, string usestate)
        {
            ZYDAL.GetDictData.IGetProcessingIdea GetProcessingIdea = this.GetDALInstance<ZYDAL.GetDictData.IGetProcessingIdea>(transfer);
            DateTime dt = DataBaseInfo.GetDataBaseNow(); //获取数据库服务器时间

            // Same six strings, in the same order, as AddProcessIdea.
            return GetProcessingIdea.UpdateProcessingIdea(ideaid, ideaname, processideatext, deptname, deptid, usestate);
        }

        /// <summary>
        /// 删除处理意见
        /// </summary>
        /// <param name="ideaid"></param>
        /// <returns></returns>
        public bool DeleteProcessingIdea(string ideaid)
        {
            ZYDAL.GetDictData.IGetProcessingIdea GetProcessingIdea = this.GetDALInstance<ZYDAL.GetDictData.IGetProcessingIdea>(transfer);

            // Deletion goes through IGetProcessingIdea with the string ideaid, and the DAL's bool
            // is returned.
            return GetProcessingIdea.DeleteProcessingIdea(ideaid);
        }

        /// <summary>
        /// 取系统提醒消息内容
        /// </summary>
        /// <returns></returns>
        public DataSet SendMessageContent()
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // Returns the DataSet from the DAL's SendMessageContent unchanged. No message is sent
            // by code in this method itself.
            return GetDictData.SendMessageContent();
        }

        /// <summary>
        /// 增加系统提醒消息内容
        /// </summary>
        /// <returns></returns>
        public bool AddMessageContent(string MessageName, string MessageContent, string MessageType)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            DateTime dt = DataBaseInfo.GetDataBaseNow(); //获取数据库服务器时间
            // Forwards MessageName, MessageContent and MessageType, all strings, in that order.
            return GetDictData.AddMessageContent(MessageName, MessageContent, MessageType);
        }

        /// <summary>
        /// 修改系统提醒消息内容
        /// </summary>
        /// <returns></returns>
        public bool UpdateMessageContent(string ID, string MessageName, string MessageContent, string MessageType)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // ID is a string and comes first, followed by the three strings of AddMessageContent.
            return GetDictData.UpdateMessageContent(ID, MessageName, MessageContent, MessageType);
        }

        /// <summary>
        /// 删除系统提醒消息内容
        /// </summary>
        /// <returns></returns>
        public bool DeleteMessageContent(string ID)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // Forwards the string ID and returns the DAL's bool unchanged.
            return GetDictData.DeleteMessageContent(ID);
        }

        /// <summary>
        /// 不通过理由添加
        /// </summary>
        /// <param name="UnPassReasonName"></param>
        /// <returns></returns>
        public bool AddUnPassReasonName(string UnPassReasonName)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // Only the reason name is forwarded; the DAL assigns the id used later by the update
            // and delete calls.
            return GetDictData.AddUnPassReasonName(UnPassReasonName);
        }

        /// <summary>
        /// 取不通过原因类型数据
        /// </summary>
        /// <returns></returns>
        public DataSet GetUnPassReasonGridList()
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Takes no arguments and returns the DataSet unchanged.
            return GetDictData.GetUnPassReasonGridList();
        }

        /// <summary>
        /// 修改不通过原因名称
        /// </summary>
        /// <returns></returns>
        public bool UpdateUnPassReasonName(string UnPassReasonId, string UnPassReasonName)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Id and name are both strings, so their order must follow this signature.
            return GetDictData.UpdateUnPassReasonName(UnPassReasonId, UnPassReasonName);
        }
        /// <summary>
        /// 删除不通过原因
        /// </summary>
        /// <param name="UnPassReasonId"></param>
        /// <returns></returns>
        public bool DeleteUnPassReasonName(string UnPassReasonId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // Forwards UnPassReasonId and returns the DAL's bool as is.
            return GetDictData.DeleteUnPassReasonName(UnPassReasonId);
        }


        /// <summary>
        /// 打印替换重复修改标识字段
        /// </summary>
        /// <param name="cardName"></param>
        /// <param name="cardId"></param>
        /// <returns></returns>
        public bool ModifyTableFieldsIsPrinted(string cardName, string cardId, string table)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // cardName, cardId and table are all strings passed in that order; which table is
            // changed is decided by the caller's table argument and the DAL.
            return GetDictData.ModifyTableFieldsIsPrinted(cardName, cardId, table);
        }

        /// <summary>
        /// 不良事件上报卡片科室主任关联科室(根据科室主任) 2019-2-27 增加
        /// </summary>
        /// <returns></returns>
        public string GetDirectorDeptCode(string UserCode)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // The only method in this class that returns a string. The DAL's value for UserCode is
            // returned as is, including any null or empty result.
            return GetDictData.GetDirectorDeptCode(UserCode);
        }


        /// <summary>
        /// 取事件类型卡片上报路线
        /// </summary>
        /// <returns></returns>
        public DataSet GetEventTypeCardRoute(string eventTypeId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // Reads back the route associated with eventTypeId, the same kind of value that
            // AddEventTypeData and UpdateEventTypeData forward as CardRoute.
            return GetDictData.GetEventTypeCardRoute(eventTypeId);
        }


        /// <summary>
        /// 获取传染病及密切接触者追踪字典
        /// </summary>
        /// <returns>传染病及密切接触者追踪字典</returns>
        public DataSet GetDictExposedTrace()
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // Takes no arguments and returns the DataSet unchanged.
            return GetDictData.GetDictExposedTrace();
        }

        /// <summary>
        /// 传染病及密切接触者追踪字典增加
        /// </summary>
        /// <param name="ideaid"></param>
        /// <param name="DiseaseType"></param>
        /// <param name="ContactDays"></param>
        /// <param name="ShowTabs"></param>
        /// <returns>增加结果</returns>
        public bool AddDictExposedTrace(string ideaid, string DiseaseType, string ContactDays, string ShowTabs)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            DateTime dt = DataBaseInfo.GetDataBaseNow(); //获取数据库服务器时间
            // ideaid is supplied by the caller, and ContactDays is a string, so any numeric
            // interpretation happens in the DAL.
            return GetDictData.AddDictExposedTrace(ideaid, DiseaseType, ContactDays, ShowTabs);
        }

        /// <summary>
        /// 传染病及密切接触者追踪字典修改
        /// </summary>
        /// <param name="ideaid"></param>
        /// <param name="DiseaseType"></param>
        /// <param name="ContactDays"></param>
        /// <param name="ShowTabs"></param>
        public bool UpdateDictExposedTrace(string ideaid, string DiseaseType, string ContactDays, string ShowTabs)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            DateTime dt = DataBaseInfo.GetDataBaseNow(); //获取数据库服务器时间
            // Same four strings in the same order as AddDictExposedTrace.
            return GetDictData.UpdateDictExposedTrace(ideaid, DiseaseType, ContactDays, ShowTabs);
        }

        /// <summary>
        /// 传染病及密切接触者追踪字典删除
        /// </summary>
        /// <param name="ideaid"></param>
        public bool DeleteDictExposedTrace(string ideaid)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Only ideaid is forwarded; the DAL's bool is returned.
            return GetDictData.DeleteDictExposedTrace(ideaid);
        }
        /// <summary>
        /// 字段信息增加
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="FieldName"></param>
        /// <param name="FieldContent"></param>
        /// <param name="orderNo"></param>
        /// <param name="FieldToData"></param>
        /// <param name="FieldType "></param>
        /// <param name="dataLength "></param>
        /// <returns></returns>
        public bool AddFieldInformation(decimal Id, string FieldName, string FieldContent, string orderNo, string FieldToData, string FieldType, string dataLength)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            DateTime dt = DataBaseInfo.GetDataBaseNow(); //获取数据库服务器时间

            // Unlike most add methods here, the caller supplies the decimal Id. FieldType and
            // dataLength are strings forwarded without parsing.
            return GetDictData.AddFieldInformation(Id, FieldName, FieldContent, orderNo, FieldToData, FieldType, dataLength);
        }

        /// <summary>
        /// 字段信息删除
        /// </summary>
        /// <param name="Id"></param>
        public bool DeleteFieldInformation(string Id)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Takes Id as a string, although AddFieldInformation takes it as a decimal, so callers
            // must format the value as text.
            return GetDictData.DeleteFieldInformation(Id);
        }
        /// <summary>
        /// 取字段信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetFieldInformationList()
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Takes no arguments and returns the DAL's DataSet unchanged.
            return GetDictData.GetFieldInformationList();
        }

        /// <summary>
        /// 护理事件名称
        /// </summary>
        /// <param name="ParentId"></param>
        /// <param name="pageName"></param>
        /// <returns></returns>
        public DataSet GetNurseEventField(int ParentId, string pageName)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Combines an int ParentId with a pageName string; both reach the DAL unchanged.
            return GetDictData.GetNurseEventField(ParentId, pageName);
        }

        /// <summary>
        /// 保存首页展示卡排序
        /// </summary>
        /// <param name="checkId"></param>
        /// <returns></returns>
        public bool SaveFirstPageDisplayCardOrder(string[] checkId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // The array is a reference type, so the DAL receives the caller's own array; any
            // change the DAL makes to its elements is visible to the caller, and a null array is
            // forwarded as null. The position of each id in checkId is the only ordering
            // information passed.
            return GetDictData.SaveFirstPageDisplayCardOrder(checkId);
        }

        /// <summary>
        /// 查询数据库表列名
        /// </summary>
        /// <returns></returns>
        public DataSet SearchDataForDataBase()
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // Takes no arguments and returns the DataSet produced by the DAL.
            return GetDictData.SearchDataForDataBase();
        }

        /// <summary>
        /// 字段信息修改
        /// </summary>
        /// <param name="FieldName"></param>
        /// <param name="FieldContent"></param>
        /// <param name="orderNo"></param>
        /// <param name="FieldToData"></param>
        /// <param name="FieldType "></param>
        /// <param name="dataLength "></param>
        /// <param name="FieldId"></param>
        /// <returns></returns>
        public bool UpdateFieldInformation(string FieldName, string FieldContent, string orderNo, string FieldToData, string FieldType, string dataLength, string FieldId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // FieldId comes last and is a string, while AddFieldInformation takes its Id first as
            // a decimal. The other six values keep the same relative order.
            return GetDictData.UpdateFieldInformation(FieldName, FieldContent, orderNo, FieldToData, FieldType, dataLength, FieldId);
        }

        /// <summary>
        /// 2020-10-13 压疮部位添加
        /// </summary>
        /// <param name="SITE_NAME">压疮部位名称</param>
        /// <param name="SITE_ORDERNO">压疮部位顺序码</param>
        /// <returns></returns>
        public bool AddPressureSite(string SITE_NAME, string SITE_ORDERNO)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // SITE_NAME and SITE_ORDERNO are both strings, so their order must match the DAL
            // signature.
            return GetDictData.AddPressureSite(SITE_NAME, SITE_ORDERNO);
        }
        /// <summary>
        /// 2020-10-13 压疮部位修改
        /// </summary>
        /// <param name="SITE_NAME">压疮部位名称</param>
        /// <param name="SITE_ORDERNO">压疮部位顺序码</param>
        /// <returns></returns>
        public bool UpdatePressureSite(decimal ID, string SITE_NAME, string SITE_ORDERNO)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // The decimal ID is placed first, followed by the two strings of AddPressureSite.
            return GetDictData.UpdatePressureSite(ID, SITE_NAME, SITE_ORDERNO);
        }

        /// <summary>
        /// 2020-10-13 压疮部位查找
        /// </summary>
        /// <returns></returns>
        public DataSet GetPressureSite()
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // Takes no arguments and returns the DataSet unchanged.
            return GetDictData.GetPressureSite();
        }
        /// <summary>
        /// 2020-10-13 压疮部位删除
        /// </summary>
        /// <param name="strId">要删除Id</param>
        /// <returns></returns>
        internal bool CancelPressureSite(string strId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // Declared internal, so only code in the same assembly can call it, unlike the public
            // add, update and get methods of this group.
            return GetDictData.CancelPressureSite(strId);
        }

        /// <summary>
        /// 评估卡类型子集
        /// </summary>
        /// <param name="FcCardType"></param>
        /// <returns></returns>
        public DataSet GetFcCardTypeChildGridList(string FcCardType)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);

            // The FcCardType string reaches the DAL unchanged, and the resulting DataSet is
            // returned as is.
            return GetDictData.GetFcCardTypeChildGridList(FcCardType);
        }

        /// <summary>
        /// 新增护理管理措施
        /// </summary>
        /// <param name="NURSING_NAME"></param>
        /// <param name="NURSING_ORDERNO"></param>
        /// <param name="Type"></param>
        /// <returns></returns>
        public bool AddNursingManagement(string NURSING_NAME, string NURSING_ORDERNO, string Type)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // Forwards to the DAL's AddNursingManagementDict rather than to a member of the same
            // name, passing name, order number and Type as strings.
            return GetDictData.AddNursingManagementDict(NURSING_NAME, NURSING_ORDERNO, Type);
        }

        /// <summary>
        /// 根据类型查护理管理措施
        /// </summary>
        /// <param name="Type"></param>
        /// <returns></returns>
        public DataSet GetNursingManagement(string Type)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // Type filters the result; it is the same kind of value AddNursingManagement stores,
            // so a record can be read back with the Type it was added under.
            return GetDictData.GetNursingManagement(Type);
        }

        /// <summary>
        /// 修改护理管理措施
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="NURSING_NAME"></param>
        /// <param name="NURSING_ORDERNO"></param>
        /// <returns></returns>
        public bool UpdateNursing(decimal ID, string NURSING_NAME, string NURSING_ORDERNO)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // Takes ID, name and order number but no Type, so this call does not send the DAL a
            // new Type.
            return GetDictData.UpdateNursing(ID, NURSING_NAME, NURSING_ORDERNO);
        }

        /// <summary>
        /// 删除护理管理措施
        /// </summary>
        /// <param name="strId"></param>
        /// <returns></returns>
        public bool CancelNursingManagement(string strId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // Forwards strId and returns the DAL's bool unchanged.
            return GetDictData.CancelNursingManagement(strId);
        }

        /// <summary>
        /// 新增病人状态
        /// </summary>
        /// <param name="PatientStateName"></param>
        /// <param name="PatientStateOrderNo"></param>
        /// <param name="PatientType"></param>
        /// <returns></returns>
        public bool AddPatientState(string PatientStateName, string PatientStateOrderNo, string PatientType)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // All three values are strings, PatientType included, and they go to the DAL in the
            // order shown.
            return GetDictData.AddPatientState(PatientStateName, PatientStateOrderNo, PatientType);
        }

        /// <summary>
        /// 修改病人状态
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="PatientStateName"></param>
        /// <param name="PatientStateOrderNo"></param>
        /// <param name="PatientType"></param>
        /// <returns></returns>
        public bool UpdatePatientState(decimal ID, string PatientStateName, string PatientStateOrderNo, string PatientType)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // The decimal ID comes first, followed by the same three strings as AddPatientState,
            // so Type is sent on updates too.
            return GetDictData.UpdatePatientState(ID, PatientStateName, PatientStateOrderNo, PatientType);
        }

        /// <summary>
        /// 删除病人状态
        /// </summary>
        /// <param name="strId"></param>
        /// <returns></returns>
        public bool CancelPatientState(string strId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // Forwards strId and returns the DAL's bool. Exceptions are not caught.
            return GetDictData.CancelPatientState(strId);
        }

        /// <summary>
        /// 护理部查询科室护士信息
        /// </summary>
        /// <param name="deptName"></param>
        /// <returns></returns>
        public DataSet GetPeopleInformation(string deptName)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // deptName is passed as given; any matching rule, exact or partial, is set by the DAL.
            return GetDictData.GetPeopleInformation(deptName);
        }

        /// <summary>
        /// 工作年限增加
        /// </summary>
        /// <param name="WorkAgeName"></param>
        /// <param name="WorkAgeOrderNo"></param>
        /// <param name="WorkAgeType"></param>
        /// <returns></returns>
        public bool AddWorkAgeSelect(string WorkAgeName, string WorkAgeOrderNo, string WorkAgeType)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // WorkAgeName, WorkAgeOrderNo and WorkAgeType are forwarded as strings in that order.
            return GetDictData.AddWorkAgeSelect(WorkAgeName, WorkAgeOrderNo, WorkAgeType);
        }

        /// <summary>
        /// 工作年限修改
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="WorkAgeName"></param>
        /// <param name="WorkAgeOrderNo"></param>
        /// <param name="WorkAgeType"></param>
        /// <returns></returns>
        public bool UpdateWorkAgeSelect(decimal ID, string WorkAgeName, string WorkAgeOrderNo, string WorkAgeType)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // The decimal ID is placed first, followed by the three strings of AddWorkAgeSelect.
            return GetDictData.UpdateWorkAgeSelect(ID, WorkAgeName, WorkAgeOrderNo, WorkAgeType);
        }

        /// <summary>
        /// 工作年限查找
        /// </summary>
        /// <returns></returns>
        public DataSet GetWorkAgeSelect()
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // Takes no arguments and returns the DAL's DataSet unchanged.
            return GetDictData.GetWorkAgeSelect();
        }

        /// <summary>
        /// 工作年限删除
        /// </summary>
        /// <param name="strId"></param>
        /// <returns></returns>
        public bool CancelWorkAgeSelect(string strId)
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // Forwards strId and returns the DAL's bool as is.
            return GetDictData.CancelWorkAgeSelect(strId);
        }
        /// <summary>
        /// 查找工作年限
        /// </summary>
        /// <returns></returns>
        public DataSet GetGetWorkAgeSelectNameDict()
        {
            ZYDAL.GetDictData.IGetDictData GetDictData = this.GetDALInstance<ZYDAL.GetDictData.IGetDictData>(transfer);
            // Calls the same DAL member, with the same empty argument list, as GetWorkAgeSelect
            // above, so both methods return the same query's DataSet.
            return GetDictData.GetWorkAgeSelect();
        }
    }
}
