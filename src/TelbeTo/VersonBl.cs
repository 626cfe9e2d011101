/*
 * Tracks program versions per system: a static table maps system ids to the newest known version
 * string, and the other methods compare it with SYS_VERSION values read through SystemBL.
 * GetAllVersonSystems and GetNewVersonSystems add a newVerson column to the system list, and the
 * latter keeps only rows whose stored version is below it. Event-version records are read and
 * written by delegating to Event.EventVersonBL. UpdateVerson saves the event-version record and
 * the system's version on one new Transfer and commits only when both succeed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZYHISModel.BrariBex;
using System.Data;
using ZYUtilTools;
using ZYHISModel.Event;

namespace TelbeTo
{
    public class VersonBl : AbstractBLL
    {

        /// <summary>
        /// Keyed by SYS_ID and filled once by the static constructor with ids 1 to 14, so any other
        /// id has no known newer version. Because it is public and static, any change made to it is
        /// seen by every instance.
        /// </summary>
        public static Dictionary<decimal, string> versonList;
        static VersonBl()
        {
            versonList = new Dictionary<decimal, string>(30);
            versonList.Add(1,"1.0.0.0");
            versonList.Add(2,"1.0.0.0");
            versonList.Add(3,"1.0.0.0");
            versonList.Add(4,"1.0.0.0");
            versonList.Add(5,"1.0.0.2");
            versonList.Add(6,"1.0.0.0");
            versonList.Add(7,"1.0.0.1");
            versonList.Add(8,"1.0.0.0");
            versonList.Add(9, "1.0.0.0");
            versonList.Add(10, "1.0.0.0");
            versonList.Add(11, "1.0.0.0");
            versonList.Add(12, "1.0.0.0");
            versonList.Add(13, "1.0.0.0");
            versonList.Add(14, "1.0.0.0");



        }


        public VersonBl():base(){}

        public VersonBl(HISDataObj hisDataObj) : base(hisDataObj){}

        public VersonBl(ITransfer transfer,HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {
        }





        public SystemModel GetSystemModelById(decimal id)
        {
            SystemBL bl = new SystemBL(hisDataObj);
            return bl.GetSystemModelById(id);
        }

        public DataSet GetNewVersonSystem(int hoursToNew)
        {
            SystemBL bl = new SystemBL(hisDataObj);
            return bl.GetNewVersonSystem(hoursToNew);
        }

        public void UpdateVerson(decimal sysid,string verson,DateTime time)
        {
            SystemBL bl = new SystemBL(hisDataObj);
            bl.UpdateVerson(sysid,verson,time);
        }


        public string GetNewVersonForSystem(decimal systemId)
        {
            // The table is indexed directly, so an id not in it, for example 15, throws
            // KeyNotFoundException instead of returning a default.
            return versonList[systemId];
        }

        public DataSet GetNewVersonSystems()
        {
            SystemBL sysBl = new SystemBL(hisDataObj);
            
            DataSet ds = sysBl.GetSystemsDs();
            DataTable dt = ds.Tables[0];
            // The column is added to the table that GetSystemsDs returned, so that DataSet is
            // itself altered.
            dt.Columns.Add("newVerson", typeof(string));

            DataRow row;
            foreach (object obj in dt.Rows)
            {
                row = (DataRow)obj;

                if (versonList.ContainsKey(Convert.ToDecimal(row["SYS_ID"])))
                {
                    row["newVerson"] = versonList[Convert.ToDecimal(row["SYS_ID"])];
                }
                else
                {
                    row["newVerson"] = row["SYS_VERSION"];
                }
            }
            // Clone copies the schema only, and it is taken after newVerson was added. The
            // result's first table therefore has the same columns but no rows.
            DataSet resDs = ds.Clone();
            DataRow[] dataRows = dt.Select("SYS_VERSION<newVerson");
            resDs.Tables.Add(new DataTable());
            foreach ( DataRow dRow in dataRows)
            {
                row = dRow;
                // Rows are copied by value through ItemArray because a DataRow that already
                // belongs to dt cannot be added to another table.
                resDs.Tables[0].Rows.Add(row.ItemArray);
            }

            return resDs;
        }

        public DataSet GetAllVersonSystems()
        {
            SystemBL sysBl = new SystemBL(hisDataObj);

            DataSet ds = sysBl.GetSystemsDs();
            DataTable dt = ds.Tables[0];
            dt.Columns.Add("newVerson", typeof(string));

            // This is the same fill as GetNewVersonSystems but without the filter, so every system
            // row comes back with its newVerson value.
            foreach (DataRow row in dt.Rows)
            {
                if (versonList.ContainsKey(Convert.ToDecimal(row["SYS_ID"])))
                {
                    row["newVerson"] = versonList[Convert.ToDecimal(row["SYS_ID"])];
                }
                else
                {
                    row["newVerson"] = row["SYS_VERSION"];
                }
            }
            return ds;
        }



        /// <summary>
        /// Description:添加一个事件版本实体 _EventVerson
        /// </summary>
        /// <returns></returns>
        public bool AddEventVerson(EventVerson model)
        {
            // Add and modify build EventVersonBL without the transfer, while the read methods
            // below pass the inherited one.
            Event.EventVersonBL bl = new Event.EventVersonBL(hisDataObj);
            return bl.AddEventVerson(model);
        }

        /// <summary>
        /// Description:修改一个事件版本实体 _EventVerson
        /// </summary>
        /// <returns></returns>
        public bool ModifyEventVerson(EventVerson model)
        {
            Event.EventVersonBL bl = new Event.EventVersonBL(hisDataObj);
            return bl.ModifyEventVerson(model);
        }

        /// <summary>
        /// Description:按ID获取事件版本实体 _EventVerson
        /// </summary>
        /// <returns></returns>
        public EventVerson GetEventVersonById(decimal id)
        {
            Event.EventVersonBL bl = new Event.EventVersonBL(transfer,hisDataObj);
            return bl.GetEventVersonById(id);
        }

        /// <summary>
        /// Description:按系统ID获取事件版本实体 _EventVerson
        /// </summary>
        /// <returns></returns>
        public EventVerson GetEventVersonBySysId(decimal sysId)
        {
            Event.EventVersonBL bl = new Event.EventVersonBL(transfer, hisDataObj);
            return bl.GetEventVersonBySysId(sysId);
        }

        /// <summary>
        /// Description:按系统ID获取事件版本DataSet _EventVerson
        /// </summary>
        /// <returns></returns>
        public DataSet GetEventVersonDsBySysId(decimal sysId)
        {
            Event.EventVersonBL bl = new Event.EventVersonBL(transfer, hisDataObj);
            return bl.GetEventVersonDsBySysId(sysId);
        }

        /// <summary>
        /// Description:获取事件版本DataSet _EventVerson
        /// </summary>
        /// <returns></returns>
        public DataSet GetEventVersonDS()
        {
            Event.EventVersonBL bl = new Event.EventVersonBL(transfer, hisDataObj);
            return bl.GetEventVersonDS();
        }

        public bool UpdateVerson(EventVerson eventVersonModel,decimal sysId, string verson, DateTime time)
        {
            bool bRet = true;
            // This replaces the inherited transfer field, so later calls on this object that use
            // transfer, such as GetEventVersonById, run on the new one.
            transfer = new Transfer();
            Event.EventVersonBL bl = new Event.EventVersonBL(transfer, hisDataObj);
            // An AutoId below 1 marks a record not yet stored, so 0 inserts and any positive id
            // updates.
            if (eventVersonModel.AutoId < 1)
            {
                bRet = bl.AddEventVerson(eventVersonModel);
            }
            else
            {
                bRet = bl.ModifyEventVerson(eventVersonModel);
            }
            // A failed save rolls back before the system row is touched.
            if (!bRet)
            {
                transfer.RollbackTran();
                return false;
            }
            try
            {
                // SystemBL gets the same transfer, so its version update commits or rolls back
                // together with the event-version save. Any exception it throws undoes both.
                SystemBL sysBl = new SystemBL(transfer, hisDataObj);
                sysBl.UpdateVerson(sysId, verson, time);
            }
            catch
            {
                transfer.RollbackTran();
                return false;
            }
            if (bRet)
            {
                // The commit happens only after both steps, through TryCommitTran on the shared
                // transfer.
                transfer.TryCommitTran();
            }
            else
            {
                transfer.RollbackTran();
            }
            return bRet;
        }
    }
}
