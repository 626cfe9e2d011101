/*
 * Exercises business-layer calls made outside the pages against the live database: user
 * maintenance through FaceUserComm, ward and pharmacy row locks through LockBL sharing a Transfer,
 * the settings change log, card-number encryption picked by configuration, and age text from
 * AgeHelper. Each test builds its own HISDataObj and takes unique keys from NewCode, so rows left
 * by earlier runs don't match. Tests that change configuration rows first save or insert them,
 * then restore them in finally and call the matching Init again, so the cached configuration
 * agrees with the database. CanUpdate uses a second connection to check whether a row is still
 * held.
 */
using System;
using System.Data;
using System.Linq;
using Npgsql;
using TelbeTo;
using TelbeTo.Age;
using TelbeTo.Event;
using Xunit;
using ZYHISModel;
using ZYHISModel.Event;
using ZYUtilTools;

namespace ZYBLL.Tests
{
    /// <summary>
    /// 页面之外调用的公共方法：人员维护、逻辑锁、系统参数修改日志、卡号加密、年龄
    /// </summary>
    public class PublicCallTests
    {
        static PublicCallTests()
        {
            // Points the data layer at the database that Site uses. The static constructor runs
            // before the first instance, so it runs before any HISDataObj or BLL in the tests
            // reaches the database.
            ZYHISDAL.PubConstant.ConnectionString = Site.ConnectionString;
        }

        /// <summary>
        /// xUnit creates a new class instance for each test method, so each test gets its own
        /// HISDataObj stamped with the time it starts.
        /// </summary>
        private readonly HISDataObj data = new HISDataObj(DateTime.Now);

        private static string NewCode(string prefix)
        {
            // Takes the first 12 hex digits of a GUID in upper case. For example, prefix "F" gives
            // a 13-character code such as F followed by 12 digits or letters A to F.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 12).ToUpper();
        }

        /// <summary>
        /// 另一个连接能否在200毫秒内更新这一行（被锁住时等待超时）
        /// </summary>
        private static bool CanUpdate(string table, string where)
        {
            using (NpgsqlConnection conn = new NpgsqlConnection(Site.ConnectionString))
            {
                conn.Open();
                // lock_timeout makes the UPDATE give up after 200 ms instead of waiting for the
                // lock holder to finish. The PostgresException it raises becomes false.
                new NpgsqlCommand("SET lock_timeout = '200ms'", conn).ExecuteNonQuery();
                try
                {
                    // Returns true only if exactly one row matched and could be updated. A missing
                    // row also returns false, so callers must pass ids that exist.
                    return new NpgsqlCommand("UPDATE " + table + " SET LOCK_TIME = now() WHERE " + where, conn).ExecuteNonQuery() == 1;
                }
                catch (PostgresException)
                {
                    return false;
                }
            }
        }

        [Fact]
        public void UsersAreAddedAndChangedWithOrWithoutThePassword()
        {
            FaceUserComm face = new FaceUserComm(data);
            string code = NewCode("F");
            User user = new User { UserCode = code, UserName = "张三", Password = StringHelper.GetMD5String("pw1"), INPUT_CODE = "ZS" };
            Assert.True(face.AddNewUser(user));
            User saved = face.GetUserFromUserCode(code);
            // AddNewUser is expected to fill UserId on the object passed in, because the saved
            // row's id is compared with it.
            Assert.Equal(user.UserId, saved.UserId);
            Assert.Equal("张三", saved.UserName);

            saved.UserName = "张三丰";
            saved.Password = StringHelper.GetMD5String("pw2");
            // ModiUserWithOutPassWord must save the new name but keep the first password hash.
            // ModiUser then writes the second hash.
            Assert.True(face.ModiUserWithOutPassWord(saved));
            User changed = face.GetUserFromUserId(saved.UserId);
            Assert.Equal("张三丰", changed.UserName);
            Assert.Equal(StringHelper.GetMD5String("pw1"), changed.Password);
            Assert.True(face.ModiUser(saved));
            Assert.Equal(StringHelper.GetMD5String("pw2"), face.GetUserFromUserCode(code).Password);

            //没有工号时以人员ID为工号
            User noCode = new User { UserCode = "", UserName = "李四", Password = "" };
            Assert.True(face.AddNewUser(noCode));
            // The blank code is replaced by the id, so looking up the new UserId as a code finds
            // the user. An unknown code returns null rather than throwing.
            Assert.Equal("李四", face.GetUserFromUserCode(noCode.UserId).UserName);
            Assert.Null(face.GetUserFromUserCode(NewCode("NoSuch")));
        }

        [Fact]
        public void UsersAreFoundByNameDepartmentAndPage()
        {
            FaceUserComm face = new FaceUserComm(data);
            string code = NewCode("F");
            User user = new User { UserCode = code, UserName = "王五", Password = StringHelper.GetMD5String("pw1"), INPUT_CODE = code };
            Assert.True(face.AddNewUser(user));
            // The same person is added twice, in departments 1001 and 1003 with role 10.
            // AddNewSystemUser is expected to set each UserSysId, and those values are used below.
            SystemUser[] systemUsers = { new SystemUser { UserId = user.UserId, DeptId = "1001", RoleId = 10 }, new SystemUser { UserId = user.UserId, DeptId = "1003", RoleId = 10 } };
            foreach (SystemUser systemUser in systemUsers)
            {
                Assert.True(face.AddNewSystemUser(systemUser));
            }

            // An empty department filter returns both system-user rows of this code.
            Assert.Equal(2, face.GetAllUserInfoDs(code, -1, "", "").Tables[0].Rows.Count);
            // The lower-cased code still matches. Filtering on department 1003 and role 10 leaves
            // one row, whose DEPTNAME is the fixture's name for 1003.
            Assert.Equal("内科", face.GetAllUserInfoDs(code.ToLower(), -1, "1", "1003", 10).Tables[0].Rows.Cast<DataRow>().Single()["DEPTNAME"]);
            Assert.Empty(face.GetAllUserInfoDs(code, -1, "", "1002").Tables[0].Rows);
            // With these arguments the call returns exactly one row: the system user that was
            // added second.
            Assert.Equal(systemUsers[1].UserSysId, face.GetAllUserInfo(code, -1, "", "", -1, -1, 1, 2).Tables[0].Rows.Cast<DataRow>().Single()["USERSYSID"]);
            // Marks the first system user invalid directly in the table.
            Site.Sql("UPDATE SYSTEM_USER SET ISSYSINVALID = 1 WHERE USERSYSID = '" + systemUsers[0].UserSysId + "'");
            // Passing 0 in the sixth position counts only the valid row (1). Passing -1 counts
            // both (2), so -1 means that flag is not filtered.
            Assert.Equal(1, face.SelectAllUserCountInfo(code, -1, "", "", -1, 0, 1, 1));
            Assert.Equal(2, face.SelectAllUserCountInfo(code, -1, "", "", -1, -1, 1, 1));

            //维护的人员可以登录
            Assert.Equal("1", Site.Value(Site.Post("LoginAjax.aspx", "ExecCheckLoginForUserSysId", "", "userSysId", systemUsers[1].UserSysId, "password", "pw1"), "result"));
        }

        [Fact]
        public void LocksHoldWardAndPharmacyUntilTheTransactionEnds()
        {
            string id = NewCode("L");
            // Creates the WARD_LOCK row that LockWard will hold.
            Assert.True(new LockBL(data).AddWardLock(id));
            // Both LockBL instances below write into this Transfer, so their locks share one
            // transaction and last until ExecuteAll or RollbackTran.
            Transfer transfer = new Transfer();
            new LockBL(transfer, data).LockWard(id);
            //药房锁不存在时先创建
            new LockBL(transfer, data).LockPharmacy(id, "1");
            // While the transaction is open, another connection can't update the ward row. This
            // shows LockWard takes a row lock rather than only writing a value.
            Assert.False(CanUpdate("WARD_LOCK", "WARD_ID = '" + id + "'"));
            Assert.True(transfer.ExecuteAll());
            Assert.True(CanUpdate("WARD_LOCK", "WARD_ID = '" + id + "'"));

            // Second round on the pharmacy row, which the first round created. It checks that
            // rollback releases the lock just as commit did.
            transfer = new Transfer();
            new LockBL(transfer, data).LockPharmacy(id, "1");
            Assert.False(CanUpdate("PHARMACY_LOCK", "PHARMACY_ID = '" + id + "' AND LOCK_TYPE = '1'"));
            transfer.RollbackTran();
            Assert.True(CanUpdate("PHARMACY_LOCK", "PHARMACY_ID = '" + id + "' AND LOCK_TYPE = '1'"));
        }

        [Fact]
        public void SettingChangesAreLoggedFoundAndDeleted()
        {
            SysSettingsLogBLL bll = new SysSettingsLogBLL(data);
            string name = NewCode("Setting");
            string where = "SETTING_NAME = '" + name + "'";
            // The setting name is new, so there are no log rows yet.
            Assert.False(bll.Exists(where));
            Assert.True(bll.AddLog(new SysSettingsLog { SETTING_NAME = name, OLD_VALUE = "0", NEW_VALUE = "1", USER_SYS_ID = "1" }));
            Assert.True(bll.AddLog(new SysSettingsLog { SETTING_NAME = name, OLD_VALUE = "1", NEW_VALUE = "2", USER_SYS_ID = "1" }));
            Assert.True(bll.Exists(where));
            // The later change (new value 2) is expected before the earlier one (new value 1).
            Assert.Equal(new[] { "2", "1" }, bll.GetLogList(where).Rows.Cast<DataRow>().Select(r => r["NEW_VALUE"].ToString()));
            // DeleteList removes every row that matches the same where clause, so Exists is false
            // afterwards.
            Assert.True(bll.DeleteList(where));
            Assert.False(bll.Exists(where));
        }

        [Fact]
        public void CardNumberIsEncryptedWithTheHospitalsCodes()
        {
            // The factory picks the implementation from the CardNoEncryptConfig row through
            // ConfigMZSK. With the site's setting it returns CardNoEncrypt.
            ICardNoEncrypt encrypt = CardNoEncryptFactoryBL.CreateCardNoEncrypt();
            Assert.IsType<CardNoEncrypt>(encrypt);
            // The result starts with the number without its spaces, is 30 characters long and
            // holds only digits.
            string card = encrypt.Encrypt(" 123456789 ");
            Assert.Equal(30, card.Length);
            Assert.StartsWith("123456789", card);
            Assert.True(card.All(char.IsDigit));
            Assert.Equal("123456789", encrypt.Decrypt(card));
            //改动一位、不超过显示长度的卡号都不认
            Assert.Equal("", encrypt.Decrypt(card.Substring(0, 29) + (card[29] == '0' ? '1' : '0')));
            // A plain 9-digit number that was never encrypted decrypts to empty, not to itself.
            Assert.Equal("", encrypt.Decrypt("123456789"));
            // Input that is only blank throws. Assert.Throws checks for exactly System.Exception,
            // not a subclass.
            Assert.Throws<Exception>(() => encrypt.Encrypt(" "));

            // Saves the whole config XML so finally can write it back.
            string config = Site.Sql("SELECT CONFIG_VALUE FROM ZYXT.SYSCONFIG_MZSK WHERE CONFIG_NAME = 'CardNoEncryptConfig'").ToString();
            try
            {
                //别的医院（简拼不同）加密的卡号不同，互不认
                Site.Sql("UPDATE ZYXT.SYSCONFIG_MZSK SET CONFIG_VALUE = replace(CONFIG_VALUE, '<ShortTitleCode>RMYY<', '<ShortTitleCode>ZXYY<') WHERE CONFIG_NAME = 'CardNoEncryptConfig'");
                // Init reloads the configuration after each change, so the next factory call uses
                // the new value.
                ConfigMZSK.Init();
                ICardNoEncrypt other = CardNoEncryptFactoryBL.CreateCardNoEncrypt();
                // A different ShortTitleCode gives a different cipher for the same number. A card
                // encrypted under the first code decrypts to empty under the second.
                Assert.NotEqual(card, other.Encrypt("123456789"));
                Assert.Equal("", other.Decrypt(card));

                //101：CYVEMEX 的卡号为 "?卡号?校验码"
                Site.Sql("UPDATE ZYXT.SYSCONFIG_MZSK SET CONFIG_VALUE = replace(CONFIG_VALUE, '<CardNoEncryptFunctions>1<', '<CardNoEncryptFunctions>101<') WHERE CONFIG_NAME = 'CardNoEncryptConfig'");
                ConfigMZSK.Init();
                ICardNoEncrypt cyvemex = CardNoEncryptFactoryBL.CreateCardNoEncrypt();
                Assert.IsType<CardNoEncryptForCYVEMEX>(cyvemex);
                // Implementation 101 returns the digits between the first two delimiters. Changing
                // the trailing check part, or cutting the card short, gives empty.
                Assert.Equal("123", cyvemex.Decrypt(";123?;636261"));
                Assert.Equal("", cyvemex.Decrypt(";123?;636260"));
                Assert.Equal("", cyvemex.Decrypt(";123"));
            }
            finally
            {
                // Single quotes in the saved XML are doubled so it fits back into one SQL literal.
                // ConfigMZSK is then reloaded.
                Site.Sql("UPDATE ZYXT.SYSCONFIG_MZSK SET CONFIG_VALUE = '" + config.Replace("'", "''") + "' WHERE CONFIG_NAME = 'CardNoEncryptConfig'");
                ConfigMZSK.Init();
            }
        }

        [Fact]
        public void AgeIsGivenInItsLargestWholeUnit()
        {
            // Birth at 08:00, so the hour and minute cases below fall on the same day.
            DateTime birth = new DateTime(2020, 1, 1, 8, 0, 0);
            // 365*3+100 days is past the third birthday (2020 is a leap year) but short of the
            // fourth, so whole years give 3.
            Assert.Equal("3" + AgeUnit.Years, AgeHelper.GetAge("", birth, birth.AddDays(365 * 3 + 100), 0));
            // 45 days is more than one month and less than two, so the unit is months.
            Assert.Equal("1" + AgeUnit.Month, AgeHelper.GetAge("", birth, birth.AddDays(45), 0));
            // 29 days and 5 hours is under a month, so the result is in days and the hours are
            // dropped.
            Assert.Equal("29" + AgeUnit.Day, AgeHelper.GetAge("", birth, birth.AddDays(29).AddHours(5), 0));
            // 5.5 hours rounds down to 5 hours; only the largest unit is shown.
            Assert.Equal("5" + AgeUnit.Hour, AgeHelper.GetAge("", birth, birth.AddHours(5.5), 0));
            // 20.5 minutes gives 20 minutes.
            Assert.Equal("20" + AgeUnit.Minute, AgeHelper.GetAge("", birth, birth.AddMinutes(20.5), 0));
        }

        [Fact]
        public void YoungAgeHasASecondUnitWhenConfigured()
        {
            //AgeIsFloat=1：小于 AgeDea 的年龄再带下一级单位
            Site.Sql("INSERT INTO ZYXT.SYSCONFIG_DRUG (CONFIG_NAME, CONFIG_VALUE) VALUES ('AgeIsFloat', '1')");
            // AgeDea is set to 5. Both inserted rows are deleted in finally, and the caches are
            // reloaded.
            Site.Sql("INSERT INTO ZYXT.SYSCONFIG_IN (CONFIG_NAME, CONFIG_VALUE) VALUES ('ZyAgeConfig', '<root><AgeDea>5</AgeDea></root>')");
            try
            {
                // Both caches are reloaded so AgeHelper reads the inserted rows.
                ConfigContent.Init();
                ConfigIn.Init();
                DateTime birth = new DateTime(2020, 1, 1, 8, 0, 0);
                // Three years and 73 days is below AgeDea 5, so months are added after the years.
                // Only one extra unit is shown, with no days.
                Assert.Equal("3岁2月", AgeHelper.GetAge("", birth, birth.AddDays(365 * 3 + 73), 0));
                // 3660 days is ten full years, which is not below 5, so no second unit follows.
                Assert.Equal("10岁", AgeHelper.GetAge("", birth, birth.AddDays(3660), 0));
                // Under a year the pair moves down one level: 45 days shows as one month and 15
                // days.
                Assert.Equal("1月15天", AgeHelper.GetAge("", birth, birth.AddDays(45), 0));
                // 54 hours shows as 2 days and 6 hours.
                Assert.Equal("2天6小时", AgeHelper.GetAge("", birth, birth.AddHours(54), 0));
            }
            finally
            {
                Site.Sql("DELETE FROM ZYXT.SYSCONFIG_DRUG WHERE CONFIG_NAME = 'AgeIsFloat'");
                Site.Sql("DELETE FROM ZYXT.SYSCONFIG_IN WHERE CONFIG_NAME = 'ZyAgeConfig'");
                ConfigContent.Init();
                ConfigIn.Init();
            }
        }
    }
}
