using System;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZYBLL.Tests
{
    /// <summary>
    /// OtherSystemDataAjax.aspx：从 HIS 替身（HIS 模式）取病人信息、诊断/器械/手术/药品目录，同步科室、人员，迁移移动护理的压疮记录
    /// </summary>
    public class OtherSystemDataTests
    {
        private readonly string signIn = Site.SignIn();
        /// <summary>
        /// Eight upper-case hex characters from a new GUID, so every HIS row this instance inserts
        /// has its own keys and shared dictionaries can be filtered by suffix.
        /// </summary>
        private readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();

        private string Post(string para, params string[] fields)
        {
            return Site.Post("OtherSystemDataAjax.aspx", para, signIn, fields);
        }

        /// <summary>
        /// Reads the XML reply. A missing list element gives an empty array instead of throwing,
        /// but a row without the requested column throws.
        /// </summary>
        private static string[] Rows(string reply, string column)
        {
            XElement list = XDocument.Parse(reply).Root.Element("list");
            return list == null ? new string[0] : list.Elements("row").Select(r => r.Element(column).Value).ToArray();
        }

        /// <summary>
        /// The list field holds a JSON array as a string, unlike the XML replies read by Rows.
        /// </summary>
        private static string[] Json(string reply, string column)
        {
            return JArray.Parse(Site.Value(reply, "list")).Select(r => (string)r[column]).ToArray();
        }

        [Fact]
        public void PatientIsFoundByInpatientOrOutpatientCode()
        {
            // Both admissions share inpatient code Z+tag, and the registrations have different
            // dates, so the ordering checks below have two rows to compare.
            Site.Sql("INSERT INTO HIS.PATIENT (OUT_PAT_ID, OUT_PAT_CODE, PAT_NAME, PAT_SEX, PAT_BIRTHDAY) VALUES ('P" + tag + "', 'M" + tag + "', '张三', '男', '1960-05-01');"
                + "INSERT INTO HIS.PAT_IN_HOSPITAL (PAT_IN_HOS_ID, PAT_IN_HOS_CODE, OUT_PAT_ID, DEPT_NAME, BED_NO, IN_HOS_DATE) VALUES"
                + " ('H1" + tag + "', 'Z" + tag + "', 'P" + tag + "', '内科', '3', '2026-01-05'), ('H2" + tag + "', 'Z" + tag + "', 'P" + tag + "', '外科', '8', '2026-06-01');"
                + "INSERT INTO HIS.REGISTER (REGISTER_ID, OUT_PAT_ID, DEPT_NAME, DOCTOR_NAME, REGISTER_DATE) VALUES"
                + " ('R1" + tag + "', 'P" + tag + "', '内科门诊', '李医生', '2026-01-01'), ('R2" + tag + "', 'P" + tag + "', '骨科门诊', '王医生', '2026-03-01')");

            //最近一次住院在前；每次查询记互联互通日志（基本信息、住院信息）
            string inPatient = Post("PatInFoByPatInHosCode", "patInHosCode", "Z" + tag);
            Assert.Equal("1", Site.Value(inPatient, "result"));
            // The 2026-06-01 admission (外科) must come before the 2026-01-05 one.
            Assert.Equal(new[] { "外科", "内科" }, Rows(inPatient, "DEPT_NAME"));
            Assert.Equal("张三", Rows(inPatient, "PAT_NAME")[0]);
            // Both log types must be written against the latest admission H2, not H1, and for user
            // 1.
            Assert.Equal("1,2", Site.Sql("SELECT string_agg(QUERY_TYPE, ',' ORDER BY QUERY_TYPE) FROM HLHT_QUERY_LOG WHERE OUT_PAT_ID = 'P" + tag + "' AND PAT_IN_HOS_ID = 'H2" + tag + "' AND USER_SYS_ID = '1'"));
            Assert.Equal("0", Site.Value(Post("PatInFoByPatInHosCode", "patInHosCode", "none"), "result"));
            Assert.Equal(new[] { "3" }, Rows(Post("LoadingInPatientsInFo", "inPatId", "P" + tag, "patInHosId", "H1" + tag), "BED_NO"));
            // The admission id alone is not enough; it must belong to the given patient.
            Assert.Equal("0", Site.Value(Post("LoadingInPatientsInFo", "inPatId", "other", "patInHosId", "H1" + tag), "result"));

            string outPatient = Post("PatInFoByOutPatCode", "patInHosCode", "M" + tag);
            // Registrations are newest first too: 2026-03-01 before 2026-01-01.
            Assert.Equal(new[] { "骨科门诊", "内科门诊" }, Rows(outPatient, "DEPT_NAME"));
            Assert.Equal("0", Site.Value(Post("PatInFoByOutPatCode", "patInHosCode", "none"), "result"));
            string register = Post("LoadingOutPatientsInFo", "registerId", "R1" + tag, "outPatId", "P" + tag, "userSysId", "1");
            Assert.Equal(new[] { "李医生" }, Rows(register, "DOCTOR_NAME"));
            Assert.Equal(new[] { "管理员" }, Rows(register, "REPORT_USER_NAME"));
        }

        [Fact]
        public void DiagnosisDeviceOperationAndDrugLookups()
        {
            // The second diagnosis and second operation are marked invalid, so the lookups can
            // show which actions filter on VALID_FLAG.
            Site.Sql("INSERT INTO HIS.ICD_DICT (ICD_CODE, ICD_NAME, INPUT_CODE, VALID_FLAG) VALUES ('A" + tag + "', '高血压" + tag + "', 'GXY" + tag + "', '1'), ('B" + tag + "', '高血脂" + tag + "', 'GXZ" + tag + "', '0');"
                + "INSERT INTO HIS.DEVICE_DICT (DEVICE_CODE, DEVICE_NAME, DEVICE_SPEC, INPUT_CODE) VALUES ('D" + tag + "', '输液泵', 'X1', 'SYB" + tag + "');"
                + "INSERT INTO HIS.OPERATION_DICT (OPERATION_CODE, OPERATION_NAME, INPUT_CODE, VALID_FLAG) VALUES ('O" + tag + "', '阑尾切除术', 'LWQCS" + tag + "', '1'), ('Q" + tag + "', '阑尾旧术式', 'LWJSS" + tag + "', '0');"
                + "INSERT INTO HIS.DRUG_DICT (DRUG_CODE, DRUG_NAME, INPUT_CODE) VALUES ('Y1" + tag + "', '阿莫西林', 'AMXL" + tag + "'), ('Y2" + tag + "', '阿司匹林', 'ASPL" + tag + "');"
                + "INSERT INTO HIS.DRUG_ORDER (PAT_CODE, DRUG_CODE) VALUES ('Z" + tag + "', 'Y2" + tag + "')");

            //下拉选择：按输入码前缀，名称在第一列
            Assert.Equal(new[] { "高血压" + tag, "高血脂" + tag }, Rows(Post("GetICDListByInputCode", "inputstr", "gx"), "ICD_NAME").Where(n => n.EndsWith(tag)));
            //诊断、手术名称选择只取有效的
            Assert.Equal(new[] { "A" + tag }, Json(Post("GetDiagnoseNameDictList", "txtKey", "gx"), "ICD_CODE").Where(c => c.EndsWith(tag)));
            Assert.Equal(new[] { "O" + tag }, Json(Post("GetMedicalNameDictList", "txtKey", "LW"), "OPERATION_CODE").Where(c => c.EndsWith(tag)));
            Assert.Equal(new[] { "输液泵" }, Rows(Post("GetMedicalApparatus", "inputstr", "syb" + tag), "DEVICE_NAME"));
            //药品：给了住院号（codeType=1）或门诊号时只取该病人用过的
            Assert.Equal(new[] { "Y1" + tag, "Y2" + tag }, Json(Post("GetDrugNameDictList", "txtKey", "a", "codeType", "1", "PatInHosCode", "", "PatOutCode", ""), "DRUG_CODE").Where(c => c.EndsWith(tag)));
            // With the patient's code, only the drug in that patient's orders is returned. The
            // result is exact, so no suffix filter is applied.
            Assert.Equal(new[] { "Y2" + tag }, Json(Post("GetDrugNameDictList", "txtKey", "a", "codeType", "1", "PatInHosCode", "Z" + tag, "PatOutCode", ""), "DRUG_CODE"));
            // codeType 2 looks up the outpatient code, and "none" matches no patient.
            Assert.Empty(Json(Post("GetDrugNameDictList", "txtKey", "a", "codeType", "2", "PatInHosCode", "Z" + tag, "PatOutCode", "none"), "DRUG_CODE"));
        }

        [Fact]
        public void DepartmentsAndStaffSyncOnlyWhatIsNew()
        {
            Site.Sql("INSERT INTO HIS.DEPT_DICT (DEPT_ID, DEPT_NAME, INPUT_CODE, DEPT_CLASS_ID) VALUES ('K" + tag + "', '心内科', 'XNK', 2);"
                + "INSERT INTO HIS.STAFF_DICT (USER_SYS_ID, USER_ID, USER_CODE, USER_NAME, INPUT_CODE, DEPT_ID, SORTID) VALUES"
                + " ('S1" + tag + "', 'U1" + tag + "', 'C1" + tag + "', '赵护士', 'ZHS', 'K" + tag + "', 1), ('S2" + tag + "', 'U2" + tag + "', 'C2" + tag + "', '钱医生', 'QYS', 'K" + tag + "', 2)");
            Assert.Contains("心内科", Json(Post("GetHisDeptList"), "DEPT_NAME"));
            Assert.Contains("钱医生|心内科", JArray.Parse(Site.Value(Post("GetUserInfoList"), "list")).Select(u => (string)u["USER_NAME"] + "|" + (string)u["DEPT_NAME"]));

            // Syncing twice checks that nothing is duplicated. The rename between passes checks
            // that a second sync leaves existing names alone.
            for (int i = 0; i < 2; i++)
            {
                Assert.Equal("ok", Site.Value(Post("UpdateHisDeptList"), "result"));
                Assert.Equal("ok", Site.Value(Post("UpdateUserInfoFromHIS"), "result"));
                //再次同步时 HIS 中改了的名称不覆盖本系统的
                Site.Sql("UPDATE HIS.DEPT_DICT SET DEPT_NAME = '心血管内科' WHERE DEPT_ID = 'K" + tag + "'");
            }
            Assert.Equal("心内科|1", Site.Sql("SELECT DEPTNAME || '|' || HOSPITALID FROM DEPARTMENT WHERE DEPTID = 'K" + tag + "'"));
            Assert.Equal("赵护士,钱医生", Site.Sql("SELECT string_agg(USERNAME, ',' ORDER BY USERSYSID) FROM VIEW_SYSTEM_USER WHERE DEPTID = 'K" + tag + "' AND ROLEID = 1"));
            // Two staff rows must still give exactly two users after two syncs.
            Assert.Equal(2L, Site.Sql("SELECT COUNT(*) FROM USERS WHERE USERID IN ('U1" + tag + "', 'U2" + tag + "')"));
        }

        [Fact]
        public void PressureRecordsAreCopiedOnce()
        {
            // IDs are taken as MAX+1. The child's RECORD_ID is the newest parent, which is the row
            // just inserted only while no other insert runs at the same time.
            Site.Sql("INSERT INTO HIS.NURSE_PRESSURE (ID, PAT_IN_HOS_ID, PAT_NAME, DEPT_NAME, BRADEN_SCORE, RECORD_DATE) VALUES ((SELECT COALESCE(MAX(ID), 0) + 1 FROM HIS.NURSE_PRESSURE), 'H" + tag + "', '孙五', '内科', 12, now());"
                + "INSERT INTO HIS.NURSE_PRESSURE_CHILD (ID, RECORD_ID, SKIN_SITE, SKIN_STAGE) SELECT COALESCE(MAX(C.ID), 0) + 1, (SELECT MAX(ID) FROM HIS.NURSE_PRESSURE), '骶尾部', '2期' FROM HIS.NURSE_PRESSURE_CHILD C");
            // Called twice on purpose. COUNT(*) OVER () must still be 1, so the second migration
            // copies nothing.
            Assert.Equal("ok", Site.Value(Post("GetPressureSkinInjuryData"), "result"));
            Assert.Equal("ok", Site.Value(Post("GetPressureSkinInjuryData"), "result"));
            Assert.Equal("孙五|12|骶尾部|1", Site.Sql("SELECT R.PAT_NAME || '|' || R.BRADEN_SCORE || '|' || C.SKIN_SITE || '|' || COUNT(*) OVER () FROM BADSKIN_RECORDSHEET R"
                + " JOIN BADSKIN_RECORDSHEET_CHILD C ON C.RECORD_ID = R.ID WHERE R.PAT_IN_HOS_ID = 'H" + tag + "'"));
        }
    }
}
