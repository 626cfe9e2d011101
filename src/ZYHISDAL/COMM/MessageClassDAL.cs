/*
 * Reads and writes message categories in MESSAGE_CLASS with parameterised SQL through the
 * AbstractDAL helpers. Each write reports whether ExecuteSql returned more than zero, and every
 * MESSAGE_CLASS_ID is supplied by the caller rather than generated.
 */
using System.Data;
using ZYHISModel.COMM;

namespace ZYHISDAL.COMM
{
    /// <summary>
    /// 消息类别：MESSAGE_CLASS 表，类别编号由调用者给出
    /// </summary>
    public interface IMessageClassDAL
    {
        bool InsertMessageClass(MessageClass model);
        bool UpdateMessageClass(MessageClass model);
        bool DeleteMessageClassById(int messageClassId);
        MessageClass SelectMessageClassById(int messageClassId);

        /// <summary>
        /// 全部消息类别：MESSAGE_CLASS_ID、MESSAGE_CLASS_NAME
        /// </summary>
        DataSet SelectAllMessageClasses();
    }

    public class MessageClassDAL : AbstractDAL, IMessageClassDAL
    {
        public bool InsertMessageClass(MessageClass model)
        {
            return ExecuteSql("INSERT INTO MESSAGE_CLASS (MESSAGE_CLASS_ID, MESSAGE_CLASS_NAME) VALUES (:id, :name)",
                P("id", model.MessageClassId), P("name", model.MessageClassName)) > 0;
        }

        public bool UpdateMessageClass(MessageClass model)
        {
            // Only the name changes. An id with no row returns false.
            return ExecuteSql("UPDATE MESSAGE_CLASS SET MESSAGE_CLASS_NAME = :name WHERE MESSAGE_CLASS_ID = :id",
                P("name", model.MessageClassName), P("id", model.MessageClassId)) > 0;
        }

        public bool DeleteMessageClassById(int messageClassId)
        {
            // Deletes from MESSAGE_CLASS only; rows in MESSAGE_RECORD that use this category are
            // not touched here.
            return ExecuteSql("DELETE FROM MESSAGE_CLASS WHERE MESSAGE_CLASS_ID = :id", P("id", messageClassId)) > 0;
        }

        public MessageClass SelectMessageClassById(int messageClassId)
        {
            // The aliases remove the underscores, as ModelColumns does for messages, so GetModel
            // receives column names spelled like the model's properties.
            return GetModel<MessageClass>(Query("SELECT MESSAGE_CLASS_ID AS MESSAGECLASSID, MESSAGE_CLASS_NAME AS MESSAGECLASSNAME FROM MESSAGE_CLASS WHERE MESSAGE_CLASS_ID = :id",
                P("id", messageClassId)));
        }

        public DataSet SelectAllMessageClasses()
        {
            // Unlike SelectMessageClassById, this keeps the table's column names, so callers read
            // MESSAGE_CLASS_ID and MESSAGE_CLASS_NAME.
            return Query("SELECT MESSAGE_CLASS_ID, MESSAGE_CLASS_NAME FROM MESSAGE_CLASS ORDER BY MESSAGE_CLASS_ID");
        }
    }
}
