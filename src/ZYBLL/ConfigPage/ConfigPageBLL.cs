/*
 * Sits between the page handlers and the IConfigPage data layer. Nearly every method fetches an
 * IConfigPage through GetDALInstance with this object's transfer and forwards its arguments
 * unchanged. The transfer, supplied by the two-argument constructor, is what lets a caller queue
 * several writes and then commit or roll them back itself. The one-argument constructor, used for
 * reads and single writes, is given no transfer. UpdateConfigXmlData chooses between insert and
 * update, and OtbainSpecifiedConfigItems parses a stored XML value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZYDAL;
using ZYUtilTools;
using System.Collections;
using System.Data;
using System.Xml;
using ZYDAL.ConfigPage;
using Newtonsoft.Json.Linq;

namespace ZYBLL.ConfigPage
{
    /// <summary>
    /// Inherits transfer and hisDataObj from AbstractBLL. This class sets them only through the
    /// base constructors and reads them in the methods below.
    /// </summary>
    public class ConfigPageBLL : TelbeTo.AbstractBLL
    {
        public ConfigPageBLL(HISDataObj hisDataObj)
            : base(hisDataObj)
        {
        }

        /// <summary>
        /// Use this constructor when calls must share one transaction, as
        /// BConfigPage.UpdateConfigValueByName does. Most DAL lookups below pass this transfer in.
        /// </summary>
        public ConfigPageBLL(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {
        }

        public DataSet OtbainSpecifiedConfigItemsForPage(string strWhere)
        {
            IConfigPage dal = this.GetDALInstance<IConfigPage>(transfer);
            return dal.OtbainSpecifiedConfigItemsForPage(strWhere);
        }

        /// <summary>
        /// ( 配置页面 ) 根据名称查询某一条 Xml 配置数据
        /// </summary>
        /// <param name="configName">名称</param>
        /// <returns>返回配置文件中 Xml 字符串</returns>
        public string ConfigXmlSelect(string configName)
        {
            IConfigPage dal = this.GetDALInstance<IConfigPage>(transfer);
            return dal.ConfigXmlSelect(configName);
        }

        /// <summary>
        /// ( 配置页面 ) 根据名称名称 更新配置表中相关配置类型的配置值
        /// </summary>
        /// <param name="configName">名称 , 用于查询的条件</param>
        /// <param name="configValue">键值</param>
        /// <returns>成功返回 true , 否则返回 false</returns>
        public bool UpdateConfigXmlData(string configName, string configValue, string configMemo)
        {
            // Looks the name up first. A null result means no row exists, so a new row is inserted
            // with configMemo. Otherwise only the value is updated and configMemo is not passed,
            // so saving an existing name ignores any change to the description.
            IConfigPage dal = this.GetDALInstance<IConfigPage>(transfer);
            string result = dal.ConfigXmlSelect(configName);
            if (result == null)    //新增数据
            {
                return dal.ConfigXmlInsert(configName, configValue, configMemo);
            }
            else    //更新数据
            {
                return dal.ConfigXmlUpdate(configName, configValue);
            }
        }
        /// <summary>
        /// UpdateMenuListFlag through UpdateMenuListFlag4 and UpdateMenuListName each pass their
        /// arguments straight to the DAL method of the same name and return its success flag.
        /// </summary>
        public bool UpdateMenuListFlag(string flag)
        {
            IConfigPage dal = this.GetDALInstance<IConfigPage>(transfer);
            return dal.UpdateMenuListFlag(flag);
        }
        public bool UpdateMenuListName(string menuTitle)
        {
            IConfigPage dal = this.GetDALInstance<IConfigPage>(transfer);
            return dal.UpdateMenuListName(menuTitle);
        }
        public bool UpdateMenuListFlag1(string flag)
        {
            IConfigPage dal = this.GetDALInstance<IConfigPage>(transfer);
            return dal.UpdateMenuListFlag1(flag);
        }
        public bool UpdateMenuListFlag2(string flag)
        {
            IConfigPage dal = this.GetDALInstance<IConfigPage>(transfer);
            return dal.UpdateMenuListFlag2(flag);
        }
        public bool UpdateMenuListFlag3(string flag, string SusType)
        {
            IConfigPage dal = this.GetDALInstance<IConfigPage>(transfer);
            return dal.UpdateMenuListFlag3(flag, SusType);
        }
        public bool UpdateMenuListFlag4(string flag, string SusType)
        {
            IConfigPage dal = this.GetDALInstance<IConfigPage>(transfer);
            return dal.UpdateMenuListFlag4(flag, SusType);
        }
        /// <summary>
        /// ( 配置页面 ) 根据 Xml 的名称 和 名称中的节点名称 , 查询节点的值
        /// </summary>
        /// <param name="configName">Xml 名称</param>
        /// <param name="nodeName">节点名称</param>
        /// <returns>成功返回 节点的值 , 否则返回 null</returns>
        public string ConfigXmlSelectNode(string configName, string nodeName)
        {
            IConfigPage dal = this.GetDALInstance<IConfigPage>(transfer);
            return dal.ConfigXmlSelectNode(configName, nodeName);
        }
        /// <summary>
        /// Performs the same XML lookup as BConfigPage.OtbainSpecifiedConfigItems. It builds a new
        /// ConfigPageBLL from hisDataObj alone, so the read does not use this instance's transfer
        /// even when one was supplied.
        /// </summary>
        public string OtbainSpecifiedConfigItems(string config_name, string strNodeName)
        {
            ConfigPageBLL bll = new ConfigPageBLL(hisDataObj);
            DataSet ds = bll.OtbainSpecifiedConfigItemsForPage(config_name);
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            string strRecord = "";
            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
            {
                return "";
            }
            else
            {
                // Only the first row's CONFIG_VALUE is parsed, and LoadXml throws if that text is
                // not well-formed XML.
                doc.LoadXml(ds.Tables[0].Rows[0]["CONFIG_VALUE"].ToString());
                XmlNode node = doc.SelectSingleNode("//root/" + strNodeName);
                if (node != null)
                {
                    strRecord = node.InnerText;
                }

                return strRecord;
            }
        }

        //表单标题列表
        public DataSet SearchFormTitleData()
        {
            IConfigPage dal = this.GetDALInstance<IConfigPage>(transfer);
            return dal.SearchFormTitleData();
        }

        //表单内容列表
        public DataSet SearchFormContentData()
        {
            IConfigPage dal = this.GetDALInstance<IConfigPage>(transfer);
            return dal.SearchFormContentData();
        }
        //左侧树
        public DataSet SearchLeftTreeData()
        {
            IConfigPage dal = this.GetDALInstance<IConfigPage>(transfer);
            return dal.SearchLeftTreeData();
        }
        //左侧树
        public DataSet SearchLeftTreeDataById(string id)
        {
            IConfigPage dal = this.GetDALInstance<IConfigPage>(transfer);
            return dal.SearchLeftTreeDataById(id);
        }
        public DataSet GetFormTypeIdSelect()
        {
            IConfigPage dal = this.GetDALInstance<IConfigPage>(transfer);
            return dal.GetFormTypeIdSelect();
        }

        //根据typeId获取值根据typeid获取字典值
        public DataSet getDictionariesByTypeId(string typeId)
        {
            IConfigPage dal = this.GetDALInstance<IConfigPage>(transfer);
            return dal.getDictionariesByTypeId(typeId);
        }

        //根据typeId获取值根据typeid获取字典值
        public DataSet getDictionaryTypeByCode(string typeId)
        {
            IConfigPage dal = this.GetDALInstance<IConfigPage>(transfer);
            return dal.getDictionaryTypeByCode(typeId);
        }

        /// <summary>
        /// Forwards the form layout save. BConfigPage calls it on an instance built without a
        /// transfer, so this write is not grouped with the column updates that follow it there.
        /// </summary>
        public bool UpdateFormListData(string bodyStr, string content, string formId, string headerStr)
        {
            IConfigPage dal = this.GetDALInstance<IConfigPage>(transfer);
            return dal.UpdateFormListData(bodyStr, content, formId, headerStr);
        }
        public bool UpdateFormListDataColumn(string column, string physicalTable)
        {
            IConfigPage dal = this.GetDALInstance<IConfigPage>(transfer);
            return dal.UpdateFormListDataColumn(column, physicalTable);
        }
        public bool UpdateFormListColumn(string jsonListColumn, string formId)
        {
            IConfigPage dal = this.GetDALInstance<IConfigPage>(transfer);
            return dal.UpdateFormListColumn(jsonListColumn, formId);
        }




        public DataSet SelectDataTableField(string physicalTable)
        {
            IConfigPage dal = this.GetDALInstance<IConfigPage>(transfer);
            return dal.SelectDataTableField(physicalTable);
        }
        public DataSet SelectDataTableFieldDs(string physicalTable)
        {
            IConfigPage dal = this.GetDALInstance<IConfigPage>(transfer);
            return dal.SelectDataTableFieldDs(physicalTable);
        }
        /// <summary>
        /// The dictionary is passed through untouched. Its keys are set in
        /// BConfigPage.InsertFormDsData.
        /// </summary>
        public bool InsertFormDsData(Dictionary<string, string> myDictionary)
        {
            IConfigPage dal = this.GetDALInstance<IConfigPage>(transfer);
            return dal.InsertFormDsData(myDictionary);
        }


        public bool InsertFormData(Dictionary<string, string> myDictionary)
        {
            IConfigPage dal = this.GetDALInstance<IConfigPage>(transfer);
            return dal.InsertFormData(myDictionary);
        }

        public bool AddAuToCardDate(JObject obj, string formId)
        {
            IConfigPage dal = this.GetDALInstance<IConfigPage>(transfer);
            return dal.AddAuToCardDate(obj, formId);
        }
        public bool ModifyAuToCardDate(JObject obj, string cardId)
        {
            IConfigPage dal = this.GetDALInstance<IConfigPage>(transfer);
            return dal.ModifyAuToCardDate(obj, cardId);
        }
        

        /// <summary>
        /// 表单自动生成卡片
        /// </summary>
        public DataSet SearchAutoCardData(string formId, string cardId, out string columName)
        {
            // columName is assigned by the DAL through the out parameter and handed straight back
            // to the caller.
            IConfigPage dal = this.GetDALInstance<IConfigPage>(transfer);
            return dal.SearchAutoCardData(formId, cardId, out columName);
        }

        /// <summary>
        /// 表单打印
        /// </summary>
        public DataSet Print(string formTypeId, string cardNo, out string columName)  
        {
            // Unlike the other methods, this one requests the DAL without passing transfer.
            IConfigPage dal = this.GetDALInstance<IConfigPage>();
            return dal.Print(formTypeId, cardNo, out columName);
        }

        public DataTable GetFormType()
        {
            IConfigPage dal = this.GetDALInstance<IConfigPage>(transfer);
            return null;
        }
        /// <summary>
        /// 获取HIS平台配置是否启用跳转
        /// </summary>
        public string GetHISConfigIsWeatherOpen(string configName)
        {
            IConfigPage dal = this.GetDALInstance<IConfigPage>(transfer);
            return dal.GetHISConfigIsWeatherOpen(configName);
        }
        public IDictionary<string, string> GetConfigValue(string str)
        {
            IConfigPage dal = this.GetDALInstance<IConfigPage>(transfer);
            return dal.GetConfigValue();
        }
    }
}
