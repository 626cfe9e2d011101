using System.Xml;
using ZYHISDAL;
using ZYUtilTools;

namespace TelbeTo
{
    /// <summary>
    ///     事件要记录的内容
    /// </summary>
    public class EventForDictionary : AbstractBLL
    {
        /// <summary>
        ///     构造方法
        /// </summary>
        /// <param name="hisDataObj"> </param>
        public EventForDictionary(HISDataObj hisDataObj)
            : base(hisDataObj)
        {
            Init();
        }

        /// <summary>
        ///     构造方法(带有事务对象的)
        /// </summary>
        /// <param name="transfer"> 事物对象 </param>
        /// <param name="hisDataObj"> </param>
        public EventForDictionary(ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {
            Init();
        }

        /// <summary>
        ///     事件类型ID
        /// </summary>
        public decimal EventTypeId { get; set; }

        /// <summary>
        ///     操作类型ID
        /// </summary>
        public decimal OperateTypeId { get; set; }

        /// <summary>
        ///     操作人ID
        /// </summary>
        public string OperatorId { get; set; }

        /// <summary>
        ///     IP地址
        /// </summary>
        public string Ip { get; set; }

        /// <summary>
        ///     操作前原始值
        /// </summary>
        public XmlDocument OldValue { get; set; }

        /// <summary>
        ///     操作后取得值
        /// </summary>
        public XmlDocument DataValue { get; set; }

        /// <summary>
        ///     事件描述
        /// </summary>
        public string Describe { get; set; }

        /// <summary>
        ///     初始化新值与原始值
        /// </summary>
        protected void Init()
        {

            // Init only fills documents that are still null, so a dataDoc handed to a constructor
            // is kept as is. The two constructors without values always get fresh empty documents.
            if (OldValue == null)
            {
                OldValue = new XmlDocument();
                XmlDeclaration xmldecl;
                // The declaration is appended before the root element because XmlDocument only
                // accepts a declaration as its first node. Swapping the two appends throws.
                xmldecl = OldValue.CreateXmlDeclaration("1.0", "utf-8", null);
                OldValue.AppendChild(xmldecl);

                // AddNewItemToOldValue and AddNewItemToDataValue look this element up by the path
                // /root, so its name must stay root.
                OldValue.AppendChild(OldValue.CreateNode(XmlNodeType.Element, "root", null));
            }

            if (DataValue == null)
            {
                DataValue = new XmlDocument();
                XmlDeclaration xmldecl;
                xmldecl = DataValue.CreateXmlDeclaration("1.0", "utf-8", null);
                DataValue.AppendChild(xmldecl);

                DataValue.AppendChild(DataValue.CreateNode(XmlNodeType.Element, "root", null));
            }
        }

        /// <summary>
        ///     构造方法
        /// </summary>
        /// <param name="eventTypeId"> 事件ID </param>
        /// <param name="operateTypeId"> 操作类型 </param>
        /// <param name="operatorId"> 操作人 </param>
        /// <param name="ip"> ip </param>
        /// <param name="describe"> 说明 </param>
        /// <param name="transfer"> 带有事务的对象 </param>
        /// <param name="hisDataObj"> </param>
        public EventForDictionary(decimal eventTypeId, decimal operateTypeId, string operatorId, string ip,
                    string describe, ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {
            EventTypeId = eventTypeId;
            OperateTypeId = operateTypeId;
            OperatorId = operatorId;
            Ip = ip;
            Describe = describe;

            Init();
        }

        /// <summary>
        ///     构造方法
        /// </summary>
        /// <param name="eventTypeId"> 事件ID </param>
        /// <param name="operateTypeId"> 操作类型 </param>
        /// <param name="operatorId"> 操作人 </param>
        /// <param name="ip"> ip </param>
        /// <param name="describe"> 说明 </param>
        /// <param name="dataDoc"> 事件的数据 Xmldoc </param>
        /// <param name="transfer"> 带有事务的对象 </param>
        /// <param name="hisDataObj"> </param>
        public EventForDictionary(decimal eventTypeId, decimal operateTypeId, string operatorId, string ip,
                    string describe, XmlDocument dataDoc, ITransfer transfer, HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {
            EventTypeId = eventTypeId;
            OperateTypeId = operateTypeId;
            OperatorId = operatorId;
            Ip = ip;
            Describe = describe;
            // A dataDoc passed here needs a top-level element named root for AddNewItemToDataValue
            // to find. A null dataDoc is replaced by an empty one in Init.
            DataValue = dataDoc;

            Init();
        }

        /// <summary>
        ///     添加新值
        /// </summary>
        /// <param name="valueName"> 值名称 </param>
        /// <param name="value"> 值 </param>
        public void AddNewItemToDataValue(string valueName, string value)
        {
            XmlNode root = DataValue.SelectSingleNode("/root");
            XMLHelper.CreateSingleElement(root, valueName, value);
        }

        /// <summary>
        ///     添加旧值
        /// </summary>
        /// <param name="valueName"> 值名称 </param>
        /// <param name="value"> 值 </param>
        public void AddNewItemToOldValue(string valueName, string value)
        {
            XmlNode root = OldValue.SelectSingleNode("/root");
            XMLHelper.CreateSingleElement(root, valueName, value);
        }

        /// <summary>
        ///     保存事件
        /// </summary>
        public void SaveEvent()
        {
            var iDAL = GetDALInstance<IEventDAL>(Transfer);
            // OuterXml includes the declaration and the root wrapper, so an untouched document
            // saves as the declaration followed by <root />. Init runs only in the constructors,
            // so a property set to null afterwards makes this line throw.
            iDAL.InsertEventDict(EventTypeId, OperateTypeId, OperatorId, Ip, OldValue.OuterXml, DataValue.OuterXml, Describe);
        }
    }
}
