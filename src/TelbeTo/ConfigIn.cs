/*
 * Holds the IN configuration table as a static in-memory map from config key to the child elements
 * of each document's /root, keyed by element name with inner text as the value. Lookups load the
 * map on first use. One shared lock covers loading and reading, and Monitor re-entry lets the
 * getters call Init while holding it. A failed load clears the map and rethrows, so later calls
 * try again.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ZYHISDAL;

namespace TelbeTo
{
    public class ConfigIn
    {
        /// <summary>
        /// Null before the first successful load and after any failed one.
        /// </summary>
        private static Dictionary<string, Dictionary<string,string>> configKeyValues = null;

        private static object lockObj = new object();

        static ConfigIn()
        {
            configKeyValues = null;
        }
        public static void Init()
        {
            System.Threading.Monitor.Enter(lockObj);
            string ret = "";
            try
            {
                IConfigDAL configDAL = ClassBuilder.GetInstance().GetClass<IConfigDAL>();
                configDAL.TableName = ConfigTableName.IN;
                IDictionary<string, XmlDocument> result = configDAL.SelectAllConfigs();

                // Built fresh on every call, so calling Init directly reloads the whole table.
                configKeyValues = new Dictionary<string, Dictionary<string, string>>(20);

                Dictionary<string, string> dicValue;
                XmlNode mainNode;
                int i;

                foreach (KeyValuePair<string, XmlDocument> item in result )
                {
                    dicValue = new Dictionary<string, string>();
                    mainNode = item.Value.SelectSingleNode("/root");
                    for (i = 0; i < mainNode.ChildNodes.Count; i++)
                    {
                        // Element names are case-sensitive keys here, so lookups must match the
                        // XML spelling exactly; a repeated name makes Add throw and fails the
                        // load.
                        dicValue.Add(mainNode.ChildNodes[i].Name, mainNode.ChildNodes[i].InnerText);
                    }

                    configKeyValues.Add(item.Key, dicValue);

                    ret = item.Key;
                }
            }
            catch ( Exception ex )
            {
                // Discards the half-built map so no caller sees a partial load; the lock is
                // released before rethrowing.
                configKeyValues = null;
                System.Threading.Monitor.Exit(lockObj);
                throw ex ;
            }

            System.Threading.Monitor.Exit(lockObj);
        }

        public static IDictionary<string, string> GetConfigValue(string name)
        {
            System.Threading.Monitor.Enter(lockObj);
            IDictionary<string, string> dicRet = null;
            try
            {
                if (configKeyValues == null)
                {
                    Init();
                }

                // A null name makes ContainsKey throw; the catch releases the lock and rethrows.
                if (configKeyValues.ContainsKey(name))
                {
                    dicRet = configKeyValues[name];
                }
            }
            catch (Exception ex)
            {
                System.Threading.Monitor.Exit(lockObj);
                throw ex ;
            }

            System.Threading.Monitor.Exit(lockObj);
 
            // Null when the key is absent, so callers must check before reading entries.
            return dicRet;
        }

        public static string GetConfigValueForValue(string name, string nodeName)
        {
            System.Threading.Monitor.Enter(lockObj);
            string ret = "";
            try
            {
                if (configKeyValues == null)
                {
                    Init();
                }

                IDictionary<string, string> temDic;

                if (configKeyValues.ContainsKey(name))
                {
                    temDic = configKeyValues[name];
                    if (temDic.ContainsKey(nodeName))
                    {
                        ret = temDic[nodeName];
                    }
                }
            }
            catch (Exception ex)
            {
                System.Threading.Monitor.Exit(lockObj);
                throw ex;
            }

            System.Threading.Monitor.Exit(lockObj);
            // Returns trimmed text, so an element holding " 5 " yields 5; an unknown key or
            // element yields the empty string.
            return ret.Trim();
        }
    }
}
