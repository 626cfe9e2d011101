/*
 * Holds a process-wide cache of configuration key/value pairs read from the DRUG config table
 * through an IConfigDAL that ClassBuilder supplies. GetConfigValue loads the cache lazily on first
 * use, and Init can be called directly to reload it. Both methods serialize on lockObj.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZYHISDAL;

namespace TelbeTo
{
    public static  class ConfigContent
    {
        private static IDictionary<string, string> configKeyValues=null;
        private static object lockObj;
        static ConfigContent() {
            configKeyValues = null;
            lockObj = new object();
            configKeyValues = null;
        }
        public  static void Init() {
            System.Threading.Monitor.Enter(lockObj);
              try
              {
                  ZYHISDAL.IConfigDAL dal = ClassBuilder.GetInstance().GetClass<IConfigDAL>();
                  dal.TableName = ConfigTableName.DRUG;
                  IDictionary<string, string> content = dal.GetConfigContent();

                  // The whole cache is replaced rather than merged, so keys removed from the table
                  // disappear after a reload.
                  configKeyValues = content;
              }
              catch (Exception ex) {
                  System.Threading.Monitor.Exit(lockObj);
                  throw ex;
              }
              System.Threading.Monitor.Exit(lockObj);


        }
        public static string GetConfigValue(string name) {
            System.Threading.Monitor.Enter(lockObj);
            string value = "";
            try
            {
                if (configKeyValues == null)
                {
                    // Monitor is reentrant, so Init can enter lockObj again here; if it throws, it
                    // releases its own entry and the catch below releases this one.
                    Init();
                }
                if (configKeyValues.ContainsKey(name))
                {
                    value = configKeyValues[name];
                }
                else
                {
                    // A missing key yields an empty string rather than an exception.
                    value = "";
                }
            }
            catch (Exception ex) {
                System.Threading.Monitor.Exit(lockObj);
                throw ex;
            }
            System.Threading.Monitor.Exit(lockObj);

            return value;
        }
    }
}
