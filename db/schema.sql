-- ZYAERS 数据库结构（PostgreSQL 代替 Oracle）
-- 配置表在 ZYXT 模式下；Oracle 有而 PostgreSQL 没有（或含义不同）的函数在此定义一次

CREATE SCHEMA IF NOT EXISTS ZYXT;

-- to_date 在 Oracle 中保留时分秒
CREATE OR REPLACE FUNCTION public.to_date(text, text) RETURNS timestamp AS
$$ SELECT to_timestamp($1, $2)::timestamp $$ LANGUAGE sql IMMUTABLE;

CREATE OR REPLACE FUNCTION nvl(anyelement, anyelement) RETURNS anyelement AS
$$ SELECT coalesce($1, $2) $$ LANGUAGE sql IMMUTABLE;
-- 字符与数字、字符与字符（年龄条件中的 nvl(a.pat_age, 10000)）：Oracle 中空串即 NULL
CREATE OR REPLACE FUNCTION nvl(text, integer) RETURNS text AS
$$ SELECT coalesce(nullif($1, ''), $2::text) $$ LANGUAGE sql IMMUTABLE;
CREATE OR REPLACE FUNCTION nvl(text, text) RETURNS text AS
$$ SELECT coalesce(nullif($1, ''), $2) $$ LANGUAGE sql IMMUTABLE;

CREATE OR REPLACE FUNCTION instr(text, text) RETURNS integer AS
$$ SELECT strpos($1, $2) $$ LANGUAGE sql IMMUTABLE;

-- Oracle 的单参数 to_number；日期相减得天数，TO_NUMBER(REPORT_DATE - HAPPEN_DATE) 取其天数
CREATE OR REPLACE FUNCTION to_number(text) RETURNS numeric AS
$$ SELECT $1::numeric $$ LANGUAGE sql IMMUTABLE;
CREATE OR REPLACE FUNCTION to_number(numeric) RETURNS numeric AS
$$ SELECT $1 $$ LANGUAGE sql IMMUTABLE;
CREATE OR REPLACE FUNCTION to_number(interval) RETURNS numeric AS
$$ SELECT extract(epoch FROM $1) / 86400 $$ LANGUAGE sql IMMUTABLE;

-- Oracle 的 substr：起始位置 0 按 1 算、负数从末尾数起，长度小于 1 时为 NULL（查询条件中的 substr(T.JOB_CATEGORY,0,2)）；
-- 对 varchar 列的三参数调用比 pg_catalog.substr(text, …) 更匹配，因而用此函数
CREATE OR REPLACE FUNCTION substr(varchar, integer, integer) RETURNS varchar AS
$$ SELECT CASE WHEN $3 < 1 THEN NULL
               WHEN $2 < 0 THEN pg_catalog.substr($1, length($1) + $2 + 1, $3)
               ELSE pg_catalog.substr($1, greatest($2, 1), $3) END $$ LANGUAGE sql IMMUTABLE;

-- Oracle 比较字符与数字时把字符转为数字：TO_CHAR(日期, 'MM') >=7、MEDICAL_ISSUE=1 等查询条件
CREATE OR REPLACE FUNCTION text_eq_integer(text, integer) RETURNS boolean AS
$$ SELECT NULLIF($1, '')::numeric = $2 $$ LANGUAGE sql IMMUTABLE;
CREATE OR REPLACE FUNCTION text_ge_integer(text, integer) RETURNS boolean AS
$$ SELECT NULLIF($1, '')::numeric >= $2 $$ LANGUAGE sql IMMUTABLE;
CREATE OR REPLACE FUNCTION text_le_integer(text, integer) RETURNS boolean AS
$$ SELECT NULLIF($1, '')::numeric <= $2 $$ LANGUAGE sql IMMUTABLE;
CREATE OPERATOR = (LEFTARG = text, RIGHTARG = integer, FUNCTION = text_eq_integer);
CREATE OPERATOR >= (LEFTARG = text, RIGHTARG = integer, FUNCTION = text_ge_integer);
CREATE OPERATOR <= (LEFTARG = text, RIGHTARG = integer, FUNCTION = text_le_integer);

-- Oracle 的 || 把 NULL 当空串（年龄条件中 substr(...) || substr(...)，其中一个为 NULL）
CREATE OR REPLACE FUNCTION oracle_concat(varchar, varchar) RETURNS varchar AS
$$ SELECT nullif(coalesce($1::text, '') || coalesce($2::text, ''), '') $$ LANGUAGE sql IMMUTABLE;
CREATE OPERATOR || (LEFTARG = varchar, RIGHTARG = varchar, FUNCTION = oracle_concat);

-- 错误日志
CREATE TABLE ERROR_LOG (
    LOG_ID      serial PRIMARY KEY,
    LOG_TYPE    varchar(200),
    LOG_TEXT    text,
    LOG_SOURCE  varchar(4000),
    LOG_DATE    timestamp
);

-- HIS 平台配置：键值（DRUG）或 <root> XML（IN、HSZ、MZYSZ、MZSK）
CREATE TABLE ZYXT.SYSCONFIG_DRUG  (CONFIG_NAME varchar(100) PRIMARY KEY, CONFIG_VALUE text, CONFIG_MEMO varchar(400));
CREATE TABLE ZYXT.SYSCONFIG_IN    (CONFIG_NAME varchar(100) PRIMARY KEY, CONFIG_VALUE text, CONFIG_MEMO varchar(400));
CREATE TABLE ZYXT.SYSCONFIG_HSZ   (CONFIG_NAME varchar(100) PRIMARY KEY, CONFIG_VALUE text, CONFIG_MEMO varchar(400));
CREATE TABLE ZYXT.SYSCONFIG_MZYSZ (CONFIG_NAME varchar(100) PRIMARY KEY, CONFIG_VALUE text, CONFIG_MEMO varchar(400));
CREATE TABLE ZYXT.SYSCONFIG_MZSK  (CONFIG_NAME varchar(100) PRIMARY KEY, CONFIG_VALUE text, CONFIG_MEMO varchar(400));

-- 卡号流水：每类卡每天从1开始
CREATE TABLE SERIAL_LIST (
    AUTO_ID       varchar(20) PRIMARY KEY,
    SERIAL_NAME   varchar(100),
    SERIAL_DATE   varchar(10),
    SERIAL_NUMBER numeric
);

-- HIS 公共：医院、科室、用户、系统用户、角色、系统
CREATE TABLE HOSPITALS (
    HOSPITALID    varchar(20) PRIMARY KEY,
    HOSPITALNAME  varchar(100),
    HOSPITALCODE  varchar(50),
    INPUT_CODE    varchar(50)
);
-- DEPT_CLASS_ID 科室分类：1门诊 2住院 3药剂 4职能
CREATE TABLE DEPARTMENT (
    DEPTID         varchar(20) PRIMARY KEY,
    DEPTNAME       varchar(100),
    HOSPITALID     varchar(20),
    INPUT_CODE     varchar(50),
    DEPT_CLASS_ID  numeric(4),
    DRUG_DEPT_ID   varchar(20),
    FLAG_INVALID   numeric(1) DEFAULT 0,
    FLAG_REGEDIT   numeric(1) DEFAULT 0
);
-- 药品出入库科室对应
CREATE TABLE IO_DEPT_VS_DEPT (
    TYPE_IO     numeric(4),
    DEPT_ID     varchar(20),
    VS_DEPT_ID  varchar(20),
    PRIMARY KEY (TYPE_IO, DEPT_ID, VS_DEPT_ID)
);
CREATE TABLE USERS (
    USERID         varchar(20) PRIMARY KEY,
    USERCODE       varchar(50) UNIQUE,
    USERNAME       varchar(100),
    PASSWORD       varchar(64),
    INPUT_CODE     varchar(50),
    POST_TITLE_ID  numeric(4),
    USER_CLASS_ID  numeric(4)
);
-- ROLEID 即不良事件系统的权限ID（10 管理员）
CREATE TABLE ROLE (
    ROLEID       numeric(4) PRIMARY KEY,
    ROLENAME     varchar(100),
    ROLEGROUPID  numeric(4) DEFAULT 0,
    ACCEPT_ROLE  numeric(4) DEFAULT 0
);
-- 人员在某科室以某角色使用系统；TSS 登录时间戳（距 DateTime.MinValue 的秒数）
CREATE SEQUENCE SEQ_SYSTEM_USER START WITH 1000;
CREATE TABLE SYSTEM_USER (
    USERSYSID          varchar(20) PRIMARY KEY,
    USERID             varchar(20) REFERENCES USERS,
    DEPTID             varchar(20) REFERENCES DEPARTMENT,
    ROLEID             numeric(4) REFERENCES ROLE,
    ISSYSINVALID       numeric(1) DEFAULT 0,
    IS_ANESTHESIA      numeric(1) DEFAULT 0,
    IS_BLOOD           numeric(1) DEFAULT 0,
    IS_EXPENSIVE_MED   numeric(1) DEFAULT 0,
    IS_POISON_MED      numeric(1) DEFAULT 0,
    IS_OPERATION       numeric(1) DEFAULT 0,
    IS_PRESCRIBE       numeric(1) DEFAULT 0,
    IS_REGISTER        numeric(1) DEFAULT 0,
    KSSJB              numeric(2),
    OPER_GRADE         numeric(2),
    ORDER_DRUG_SELECT  varchar(50),
    TSS                varchar(20),
    NEW_LOGIN_TSS      varchar(20),
    TSS_APPEND         varchar(50)
);
CREATE VIEW VIEW_SYSTEM_USER AS
SELECT S.USERSYSID, S.USERID, S.DEPTID, S.ROLEID, S.ISSYSINVALID, S.IS_ANESTHESIA, S.IS_BLOOD, S.IS_EXPENSIVE_MED,
       S.IS_POISON_MED, S.IS_OPERATION, S.IS_PRESCRIBE, S.IS_REGISTER, S.KSSJB, S.OPER_GRADE,
       U.USERCODE, U.USERNAME, U.INPUT_CODE, U.POST_TITLE_ID, U.USER_CLASS_ID,
       D.DEPTNAME, D.HOSPITALID, D.DEPT_CLASS_ID, R.ROLENAME, R.ROLEGROUPID, R.ACCEPT_ROLE
FROM SYSTEM_USER S
JOIN USERS U ON U.USERID = S.USERID
JOIN DEPARTMENT D ON D.DEPTID = S.DEPTID
JOIN ROLE R ON R.ROLEID = S.ROLEID;
-- 不良事件系统的登录用户（有效的系统用户）
CREATE VIEW SYSTEM_USER_INFO AS
SELECT USERSYSID AS USER_SYS_ID, DEPTID AS DEPT_CODE, HOSPITALID AS HOSPITAL_ID, ROLEID AS PERMISSION_ID
FROM VIEW_SYSTEM_USER WHERE ISSYSINVALID = 0;
-- 系统（模块）；STARTTIME 当前版本的启用时间，SYS_INDEX 首页
CREATE TABLE SYSTEMS (
    SYSID       numeric PRIMARY KEY,
    SYSNAME     varchar(100),
    SYSVERSION  varchar(50),
    SYSMEMO     varchar(4000),
    STARTTIME   timestamp,
    ISSHOW      numeric(1) DEFAULT 1,
    ORDERNO     numeric DEFAULT 0,
    SYS_INDEX   varchar(400)
);
CREATE SEQUENCE SEQ_ROLE_SYSTEM START WITH 1000;
CREATE TABLE ROLE_SYSTEM (
    ROLESYSID  numeric PRIMARY KEY,
    ROLEID     numeric(4) REFERENCES ROLE,
    SYSID      numeric REFERENCES SYSTEMS
);
-- 权限项（URL 为受控页面），角色系统分配的权限项
CREATE TABLE POPEDOM (
    POPEDOMID    numeric PRIMARY KEY,
    SYSID        numeric,
    POPEDOMNAME  varchar(100),
    URL          varchar(400)
);
CREATE TABLE ROLE_SYS_POPEDOM (
    ROLESYSID  numeric,
    POPEDOMID  numeric,
    PRIMARY KEY (ROLESYSID, POPEDOMID)
);

-- 登录、用户、角色、权限、版本
CREATE SEQUENCE SEQ_EVENT_VERSON;
CREATE TABLE EVENT_VERSON (
    AUTOID      numeric PRIMARY KEY,
    SYSID       numeric,
    SYSNAME     varchar(100),
    SYSVERSION  varchar(50),
    OLDVERSON   varchar(50),
    USERNAME    varchar(100),
    MEMO        varchar(4000),
    HTML        text,
    CREATETIME  timestamp
);
CREATE SEQUENCE SEQ_SYS_SETTINGS_LOG;
CREATE TABLE SYS_SETTINGS_LOG (
    LOG_ID        numeric PRIMARY KEY,
    SETTING_NAME  varchar(200),
    OLD_VALUE     text,
    NEW_VALUE     text,
    USER_SYS_ID   varchar(20),
    LOG_TIME      timestamp
);
CREATE TABLE WARD_LOCK (WARD_ID varchar(20) PRIMARY KEY, LOCK_TIME timestamp);
CREATE TABLE PHARMACY_LOCK (PHARMACY_ID varchar(20), LOCK_TYPE varchar(2), LOCK_TIME timestamp, PRIMARY KEY (PHARMACY_ID, LOCK_TYPE));
-- 权限项：PARENTID 上级，POPEDOMTYPE 1菜单 2按钮，ISFAST 1快捷菜单，INVALID 1失效；ROLE.ROLEGROUPID 1 为护理角色
ALTER TABLE POPEDOM ADD PARENTID numeric DEFAULT 0, ADD IMG varchar(200), ADD ISFAST numeric(1) DEFAULT 0,
    ADD POPEDOMTYPE numeric(2) DEFAULT 1, ADD INVALID numeric(1) DEFAULT 0, ADD ORDERNO numeric DEFAULT 0;
-- 新增人员的 USERID
CREATE SEQUENCE USER_ID START WITH 1000;
-- 不良反应类型（肝毒性等）字典
CREATE TABLE COMPLICAT_CODE_DICT (COMPLICAT_CODE varchar(20) PRIMARY KEY, COMPLICAT_NAME varchar(200), INPUT_CODE varchar(50), FLAG_INVALID numeric(1) DEFAULT 0);

-- 配置页面：XML配置、菜单、表单设计、字典
-- 系统XML配置：CONFIG_VALUE 为 <root><键>值</键>...</root>
CREATE TABLE SYSCONFIG_PAGE (
    CONFIG_NAME  varchar(100) PRIMARY KEY,
    CONFIG_VALUE text,
    CONFIG_MEMO  varchar(400)
);

-- 菜单：PAREN_TMENU_ID 为上级菜单（0为顶级），MENU_URL 为空的是菜单组；MENU_FLAG 1显示 0隐藏
CREATE TABLE MENU_LIST (
    MENU_CODE      numeric PRIMARY KEY,
    PAREN_TMENU_ID numeric,
    MENU_TITLE     varchar(100),
    MENU_URL       varchar(400),
    IMAGE          varchar(100),
    MENU_FLAG      varchar(1) DEFAULT '1'
);

-- 表单设计：表单树（PARANT_ID 为上级表单，0为根），每个表单的卡片存在物理表 PHYSICAL_TABLE（FORM_DATA_表单ID）
CREATE SEQUENCE SEQ_FORM_TYPE;
CREATE TABLE FORM_TYPE (
    FORM_TYPE_ID           numeric PRIMARY KEY,
    PARANT_ID              numeric,
    FORM_NAME              varchar(200),
    PHYSICAL_TABLE         varchar(30),
    FORM_HEADER            text,
    FORM_BODY              text,
    FORM_CONTENT           text,
    RS_INPUT_TEMPLATE_BACK text
);

-- 表单字段定义：COL_DATA_TYPE 为 VARCHAR2/NUMBER/DATE/CLOB；VISIBLE 1在卡片列表中显示
CREATE SEQUENCE SEQ_FORM_FIELD;
CREATE TABLE FORM_FIELD (
    FIELD_ID             numeric PRIMARY KEY,
    FORM_TYPE_ID         numeric,
    RS_TABLE             varchar(30),
    COLUMN_NAME          varchar(30),
    DATA_NAME            varchar(200),
    TABLE_TITLE          varchar(200),
    VISIBLE              varchar(10),
    COL_DATA_TYPE        varchar(20),
    COL_DATA_LENGTH      numeric,
    HTML_STR             text,
    DATA_DICTIONARY_CODE varchar(50)
);

-- 表单卡片：卡片ID所属的表单
CREATE SEQUENCE SEQ_FORM_CARD;
CREATE TABLE FORM_CARD (
    CARD_ID      numeric PRIMARY KEY,
    FORM_TYPE_ID numeric
);

-- 表单字典：字典类型及其字典项
CREATE TABLE DICTIONARY_TYPE (
    TYPE_ID   numeric PRIMARY KEY,
    TYPE_CODE varchar(50) UNIQUE,
    TYPE_NAME varchar(100)
);
CREATE TABLE DICTIONARY_ITEM (
    ITEM_ID   numeric PRIMARY KEY,
    TYPE_ID   numeric,
    ITEM_CODE varchar(50),
    ITEM_NAME varchar(200),
    SORT_NO   numeric
);

-- 基础数据字典：FLAG_INVALID 作废标志（0有效 1作废），PARENT_ID 上级编号（0为顶级），编号取自 SEQ_DICT
CREATE SEQUENCE SEQ_DICT START WITH 1000;
-- 医护类型（岗位）、班次、事发环境状况、导管名称、压疮部位、工作年限
CREATE TABLE PROFESSION_DICT (PROFESSION_ID numeric DEFAULT nextval('SEQ_DICT') PRIMARY KEY, PROFESSION_NAME varchar(100), INPUT_CODE varchar(50), FULL_CODE varchar(200), ORDER_NO numeric, FLAG_INVALID numeric(1) DEFAULT 0);
CREATE TABLE BANCI_DICT (BANCI_ID numeric DEFAULT nextval('SEQ_DICT') PRIMARY KEY, BANCI_NAME varchar(100), ORDER_NO numeric, FLAG_INVALID numeric(1) DEFAULT 0);
CREATE TABLE EVENT_ENVIRONMENT_STATE_DICT (STATE_ID numeric DEFAULT nextval('SEQ_DICT') PRIMARY KEY, STATE_NAME varchar(100), ORDER_NO numeric, FLAG_INVALID numeric(1) DEFAULT 0);
CREATE TABLE CATHETER_NAME_DICT (CATHETER_ID numeric DEFAULT nextval('SEQ_DICT') PRIMARY KEY, CATHETER_NAME varchar(100), CATHETER_TYPE varchar(50), ORDER_NO numeric, FLAG_INVALID numeric(1) DEFAULT 0);
CREATE TABLE PRESSURE_SITE_DICT (SITE_ID numeric DEFAULT nextval('SEQ_DICT') PRIMARY KEY, SITE_NAME varchar(100), SITE_ORDERNO numeric, FLAG_INVALID numeric(1) DEFAULT 0);
CREATE TABLE WORK_AGE_DICT (WORK_AGE_ID numeric DEFAULT nextval('SEQ_DICT') PRIMARY KEY, WORK_AGE_NAME varchar(100), WORK_AGE_ORDERNO numeric, WORK_AGE_TYPE varchar(20), FLAG_INVALID numeric(1) DEFAULT 0);
-- 护理管理措施（TYPE 1）与病人状态（TYPE 2）
CREATE TABLE NURSING_MANAGEMENT_DICT (NURSING_ID numeric DEFAULT nextval('SEQ_DICT') PRIMARY KEY, NURSING_NAME varchar(200), NURSING_ORDERNO numeric, TYPE varchar(2), FLAG_INVALID numeric(1) DEFAULT 0);
-- 医务人员职位、人员状态、事件处理结果、血制品名称
CREATE TABLE PERSON_POSITION_DICT (POSITION_ID numeric DEFAULT nextval('SEQ_DICT') PRIMARY KEY, POSITION_NAME varchar(100), ORDER_NO numeric, FLAG_INVALID numeric(1) DEFAULT 0);
CREATE TABLE PERSON_STATE_DICT (PERSON_STATE_ID numeric DEFAULT nextval('SEQ_DICT') PRIMARY KEY, PERSON_STATE_NAME varchar(100), ORDER_NO numeric, FLAG_INVALID numeric(1) DEFAULT 0);
CREATE TABLE PROCESS_RESULT_DICT (RESULT_ID numeric DEFAULT nextval('SEQ_DICT') PRIMARY KEY, RESULT_NAME varchar(200), FLAG_INVALID numeric(1) DEFAULT 0);
CREATE TABLE BLOOD_PREPARATION_NAME_DICT (BLOOD_ID numeric DEFAULT nextval('SEQ_DICT') PRIMARY KEY, BLOOD_NAME varchar(100), INPUT_CODE varchar(50), ORDER_NO numeric, FLAG_INVALID numeric(1) DEFAULT 0);
-- 树形字典：事发地点（上级列名 PARANT_ID 沿用统计代码的写法）、病人状况、院内职位、事件种类
CREATE TABLE EVENT_PLACE_DICT (PLACE_ID numeric DEFAULT nextval('SEQ_DICT') PRIMARY KEY, PLACE_NAME varchar(100), PARANT_ID numeric DEFAULT 0, ORDER_NO numeric, FLAG_INVALID numeric(1) DEFAULT 0);
CREATE TABLE EVENT_PAT_STATE_DICT (PAT_STATE_ID numeric DEFAULT nextval('SEQ_DICT') PRIMARY KEY, PAT_STATE_NAME varchar(100), PARENT_ID numeric DEFAULT 0, ORDER_NO numeric, FLAG_INVALID numeric(1) DEFAULT 0);
CREATE TABLE HOSPITAL_PROFESSION_DICT (HOSPITAL_PROFESSION_ID numeric DEFAULT nextval('SEQ_DICT') PRIMARY KEY, HOSPITAL_PROFESSION_NAME varchar(100), PARENT_ID numeric DEFAULT 0, ORDER_NO numeric, FLAG_INVALID numeric(1) DEFAULT 0);
CREATE TABLE EVENT_CASE_DICT (CASE_ID numeric DEFAULT nextval('SEQ_DICT') PRIMARY KEY, CASE_NAME varchar(200), PARENT_ID numeric DEFAULT 0, ORDER_NO numeric, FLAG_INVALID numeric(1) DEFAULT 0);
-- 事件级别：TIME_LIMIT 上报时限（小时），IS_SHOW_REMARK 1 上报时显示说明
CREATE TABLE EVENT_GRATE_DICT (
    GRATE_ID          numeric DEFAULT nextval('SEQ_DICT') PRIMARY KEY,
    GRATE_TITLE_NAME  varchar(100),
    GRATE_CONTENT     varchar(2000),
    PARENT_ID         numeric DEFAULT 0,
    ORDER_NO          numeric,
    REMARK            varchar(4000),
    IS_SHOW_REMARK    varchar(1),
    TIME_LIMIT        numeric,
    FLAG_INVALID      numeric(1) DEFAULT 0
);
-- 事件类型：CARD_TYPE_ID 卡片类别（1医疗 2护理 9用药 11医技…），处理科室，CARD_ROUTE 上报路线
CREATE TABLE EVENT_TYPE_DICT (
    TYPE_ID            numeric DEFAULT nextval('SEQ_DICT') PRIMARY KEY,
    TYPE_NAME          varchar(200),
    PARENT_ID          numeric DEFAULT 0,
    ORDER_NO           numeric,
    CARD_TYPE_ID       numeric,
    PROCESS_DEPT_NAME  varchar(400),
    PROCESS_DEPT_ID    varchar(200),
    CARD_ROUTE         varchar(400),
    FLAG_INVALID       numeric(1) DEFAULT 0
);
-- 后勤（EVENT_KIND 1）与行政后勤（EVENT_KIND 2）不良事件类型
CREATE TABLE ALOGISTICS_EVENT_TYPE (
    TYPE_ID            numeric DEFAULT nextval('SEQ_DICT') PRIMARY KEY,
    TYPE_NAME          varchar(200),
    PARENT_ID          numeric DEFAULT 0,
    EVENT_KIND         numeric(1),
    ORDER_NO           numeric,
    PROCESS_DEPT_NAME  varchar(400),
    PROCESS_DEPT_ID    varchar(200),
    FLAG_INVALID       numeric(1) DEFAULT 0
);
-- 不良事件分类；不良事件定义（按类别）
CREATE TABLE ADVERSE_EVENT_DICT (ADVERSE_EVENT_ID numeric DEFAULT nextval('SEQ_DICT') PRIMARY KEY, ADVERSE_EVENT_NAME varchar(200), INPUT_CODE varchar(50), ORDER_NO numeric, FLAG_INVALID numeric(1) DEFAULT 0);
CREATE TABLE ADVERSE_EVENT_DEFIND (ADVERSE_EVENT_ID numeric DEFAULT nextval('SEQ_DICT') PRIMARY KEY, ADVERSE_EVENT_NAME varchar(200), ADVERSE_EVENT_TYPE varchar(20), ORDER_NO numeric);
-- 通用基础字典：DICTIONARY_VALUE 键值，DEPEND_VALUE 依赖值
CREATE TABLE BASIS_DICT (DICTIONARY_ID numeric DEFAULT nextval('SEQ_DICT') PRIMARY KEY, PARENT_ID numeric DEFAULT 0, DICTIONARY_NAME varchar(200), DICTIONARY_VALUE varchar(200), DEPEND_VALUE varchar(200), FLAG_INVALID numeric(1) DEFAULT 0);
-- 卡片类别及其子类别；FIRST_PAGE_ORDER 首页表格显示顺序（空为不显示）
CREATE TABLE CARD_TYPE_DICT (CARD_TYPE_ID numeric PRIMARY KEY, CARD_TYPE_NAME varchar(100), PARENT_ID numeric DEFAULT 0, FIRST_PAGE_ORDER numeric);
-- 用户在不良事件系统中的权限（PERMISSION_ID 同 ROLE.ROLEID）、责任科室（PER_DEPT）、管理科室（CHARGE_DEPT）
CREATE TABLE USER_PERMISSION (
    USER_ID           varchar(20),
    PERMISSION_ID     numeric,
    USER_LEVEL_DISC   varchar(200),
    DEPT_CODE         varchar(20),
    USER_NAME         varchar(100),
    HOSPITAL_ID       varchar(20),
    PER_DEPT_NAME     varchar(400),
    PER_DEPT          varchar(400),
    CHARGE_NURSE      varchar(100),
    CHARGE_DEPT_ID    varchar(400),
    CHARGE_DEPT_NAME  varchar(400),
    CHARGET_DEPT      varchar(400),
    PRIMARY KEY (USER_ID, PERMISSION_ID)
);
-- 牵头科室；科室菜单权限（MENU_CODE 逗号分隔的菜单编号）
CREATE TABLE HEAD_DEPTMENT (DEPT_CODE varchar(20) PRIMARY KEY, DEPT_NAME varchar(100), INPUT_CODE varchar(50), ORDER_NO numeric);
CREATE TABLE DEPT_PERM_LIST (DEPT_ID varchar(20) PRIMARY KEY, MENU_CODE text);
-- 短信接收人：USER_TYPE 接收的消息类别
CREATE TABLE MAINTE_TELEPHONE (USER_ID varchar(20) PRIMARY KEY, USER_NAME varchar(100), DEPT_NAME varchar(100), DEPT_ID varchar(20), USER_TELPHONE varchar(50), USER_TYPE numeric);
-- 处理意见模板（USE_STATE 1启用）；系统提醒消息内容；审核不通过原因
CREATE TABLE PROCESSING_IDEA (IDEA_ID numeric DEFAULT nextval('SEQ_DICT') PRIMARY KEY, IDEA_NAME varchar(200), PROCESS_IDEA_TEXT varchar(4000), DEPT_NAME varchar(100), DEPT_ID varchar(20), USE_STATE varchar(1));
CREATE TABLE SEND_MESSAGE_CONTENT (ID numeric DEFAULT nextval('SEQ_DICT') PRIMARY KEY, MESSAGE_NAME varchar(200), MESSAGE_CONTENT varchar(4000), MESSAGE_TYPE varchar(20));
CREATE TABLE UNPASS_REASON_DICT (UNPASS_REASON_ID numeric DEFAULT nextval('SEQ_DICT') PRIMARY KEY, UNPASS_REASON_NAME varchar(400));
-- 传染病及密切接触者追踪字典：CONTACT_DAYS 追踪天数，SHOW_TABS 显示的页签
CREATE TABLE DICT_EXPOSED_TRACE (IDEA_ID numeric DEFAULT nextval('SEQ_DICT') PRIMARY KEY, DISEASE_TYPE varchar(200), CONTACT_DAYS numeric, SHOW_TABS varchar(400));
-- 护理质控报告单自定义字段：FIELD_TO_DATA 数据所在表
CREATE TABLE NURSE_REPORT_CUSTOMIZATION (ID numeric PRIMARY KEY, FIELD_NAME varchar(100), FIELD_CONTENT varchar(400), ORDER_NO numeric, FIELD_TO_DATA varchar(100), FIELD_TYPE varchar(20), DATA_LENGTH numeric);

-- HIS 字典：按输入码选择的民族、国家、省份、城市、乡镇、籍贯、工作单位、地址、费别、职业；INPUT_CODE 为拼音首字母
CREATE TABLE NATION (NATIONID numeric PRIMARY KEY, NATIONNAME varchar(50), INPUT_CODE varchar(50));
CREATE TABLE COUNTRY (COUNTRYID numeric PRIMARY KEY, COUNTRYNAME varchar(100), INPUT_CODE varchar(50));
CREATE TABLE PROVINCES (PROVINCEID numeric PRIMARY KEY, PROVINCENAME varchar(100), INPUT_CODE varchar(50));
CREATE TABLE CITY (CITYID numeric PRIMARY KEY, CITYNAME varchar(100), INPUT_CODE varchar(50));
CREATE TABLE TOWN (TOWNID numeric PRIMARY KEY, TOWNNAME varchar(100), INPUT_CODE varchar(50));
CREATE SEQUENCE SEQ_NATIVEPLACE START WITH 1000;
CREATE TABLE NATIVEPLACE (NATIVEPLACEID numeric PRIMARY KEY, NATIVEPLACENAME varchar(100), INPUT_CODE varchar(50));
CREATE SEQUENCE SEQ_COMPANY;
CREATE TABLE COMPANY (COMPANYID numeric PRIMARY KEY, COMPANYNAME varchar(200), INPUT_CODE varchar(100));
CREATE SEQUENCE SEQ_ADDRESS;
CREATE TABLE ADDRESS (ADDRESSID numeric PRIMARY KEY, ADDRESSNAME varchar(200), INPUT_CODE varchar(100));
-- 费别：OUT_FLAG 1门诊可用
CREATE TABLE CHARGECLASSFULL (CHARGECLASSID numeric PRIMARY KEY, CHARGECLASSNAME varchar(100), INPUT_CODE varchar(50), OUT_FLAG numeric(1) DEFAULT 1);
-- 病人职业（GB/T 6565 大类）
CREATE TABLE PROFESSIONS (PROFESSIONID numeric PRIMARY KEY, PROFESSIONNAME varchar(100), INPUT_CODE varchar(50));
-- 汉字的拼音/五笔首字母，生成输入码用（新站点只有拼音首字母）
CREATE TABLE DICT_PYWB (HANZI varchar(1) PRIMARY KEY, PY_CODE varchar(1), WB_CODE varchar(1));
-- 字典维护事件：操作前后的值为 <root> XML
CREATE SEQUENCE SEQ_EVENT_DICT;
CREATE TABLE EVENT_DICT (
    EVENT_ID         numeric PRIMARY KEY,
    EVENT_TYPE_ID    numeric,
    OPERATE_TYPE_ID  numeric,
    OPERATOR_ID      varchar(20),
    IP               varchar(50),
    OLD_VALUE        text,
    DATA_VALUE       text,
    DESCRIBE         varchar(4000),
    EVENT_TIME       timestamp
);

-- 登录后菜单：用户不再显示的提示信息；发给科室的消息（MESSAGE_NO 来源卡单编号，IS_READ 1已读）
CREATE TABLE PROMPT_MESSAGE_FLAG (PROMPT_MESSAGE varchar(200), USER_SYS_ID varchar(20), PRIMARY KEY (PROMPT_MESSAGE, USER_SYS_ID));
CREATE SEQUENCE SEQ_ZYARES_MESSAGE;
CREATE TABLE ZYARES_MESSAGE (
    MESSAGE_ID       numeric PRIMARY KEY,
    MESSAGE_NO       varchar(50),
    RECEIVE_DEPT_ID  varchar(20),
    MESSAGE_CONTENT  varchar(4000),
    SEND_TIME        timestamp,
    IS_READ          numeric(1) DEFAULT 0,
    READ_TIME        timestamp
);

-- HIS 替身：另一程序 HIS（及移动护理）中本系统读取的表，放在 HIS 模式下，新站点为空；
-- 试用和测试的数据由它们自己插入。病人（OUT_PAT_ID 门诊ID，OUT_PAT_CODE 门诊号）、住院（PAT_IN_HOS_CODE 住院号）、挂号
CREATE SCHEMA IF NOT EXISTS HIS;
CREATE TABLE HIS.PATIENT (
    OUT_PAT_ID    varchar(20) PRIMARY KEY,
    OUT_PAT_CODE  varchar(20),
    PAT_NAME      varchar(50),
    PAT_SEX       varchar(10),
    PAT_BIRTHDAY  timestamp,
    ID_CARD       varchar(20),
    PHONE         varchar(30),
    ADDRESS       varchar(200)
);
CREATE TABLE HIS.PAT_IN_HOSPITAL (
    PAT_IN_HOS_ID    varchar(20) PRIMARY KEY,
    PAT_IN_HOS_CODE  varchar(20),
    OUT_PAT_ID       varchar(20),
    DEPT_ID          varchar(20),
    DEPT_NAME        varchar(100),
    BED_NO           varchar(20),
    IN_HOS_DATE      timestamp,
    OUT_HOS_DATE     timestamp,
    DIAGNOSE         varchar(200)
);
CREATE TABLE HIS.REGISTER (
    REGISTER_ID    varchar(20) PRIMARY KEY,
    OUT_PAT_ID     varchar(20),
    DEPT_ID        varchar(20),
    DEPT_NAME      varchar(100),
    DOCTOR_NAME    varchar(50),
    REGISTER_DATE  timestamp,
    DIAGNOSE       varchar(200)
);
-- 诊断（ICD）、手术、器械、药品目录；VALID_FLAG 1有效；DRUG_ORDER 病人（住院号或门诊号）用过的药
CREATE TABLE HIS.ICD_DICT (ICD_CODE varchar(20) PRIMARY KEY, ICD_NAME varchar(200), INPUT_CODE varchar(50), VALID_FLAG varchar(1) DEFAULT '1');
CREATE TABLE HIS.OPERATION_DICT (OPERATION_CODE varchar(20) PRIMARY KEY, OPERATION_NAME varchar(200), INPUT_CODE varchar(50), VALID_FLAG varchar(1) DEFAULT '1');
CREATE TABLE HIS.DEVICE_DICT (DEVICE_CODE varchar(20) PRIMARY KEY, DEVICE_NAME varchar(200), DEVICE_SPEC varchar(100), FIRM_NAME varchar(200), INPUT_CODE varchar(50), REGISTER_NO varchar(100));
CREATE TABLE HIS.DRUG_DICT (DRUG_CODE varchar(20) PRIMARY KEY, DRUG_NAME varchar(200), DRUG_SPEC varchar(100), FIRM_NAME varchar(200), INPUT_CODE varchar(50));
CREATE TABLE HIS.DRUG_ORDER (PAT_CODE varchar(20), DRUG_CODE varchar(20));
-- 科室、人员（一人一科一行，USER_SYS_ID 为HIS的系统用户ID）
CREATE TABLE HIS.DEPT_DICT (DEPT_ID varchar(20) PRIMARY KEY, DEPT_NAME varchar(100), INPUT_CODE varchar(50), DEPT_CLASS_ID numeric(4));
CREATE TABLE HIS.STAFF_DICT (
    USER_SYS_ID  varchar(20) PRIMARY KEY,
    USER_ID      varchar(20),
    USER_CODE    varchar(50),
    USER_NAME    varchar(100),
    INPUT_CODE   varchar(50),
    DEPT_ID      varchar(20),
    SORTID       numeric
);
-- 移动护理的压疮记录及其部位
CREATE TABLE HIS.NURSE_PRESSURE (
    ID                numeric PRIMARY KEY,
    PAT_IN_HOS_ID     varchar(20),
    PAT_NAME          varchar(50),
    DEPT_ID           varchar(20),
    DEPT_NAME         varchar(100),
    BRADEN_SCORE      numeric,
    RECORD_USER_NAME  varchar(50),
    RECORD_DATE       timestamp
);
CREATE TABLE HIS.NURSE_PRESSURE_CHILD (ID numeric PRIMARY KEY, RECORD_ID numeric, SKIN_SITE varchar(100), SKIN_STAGE varchar(50), SKIN_AREA varchar(50));

-- 取自其他系统的数据：移动护理压疮记录的副本（列同 HIS.NURSE_PRESSURE*）；互联互通查询日志（QUERY_TYPE 1基本信息 2住院信息）
CREATE TABLE BADSKIN_RECORDSHEET (LIKE HIS.NURSE_PRESSURE INCLUDING ALL);
CREATE TABLE BADSKIN_RECORDSHEET_CHILD (LIKE HIS.NURSE_PRESSURE_CHILD INCLUDING ALL);
CREATE SEQUENCE SEQ_HLHT_QUERY_LOG;
CREATE TABLE HLHT_QUERY_LOG (
    LOG_ID         numeric PRIMARY KEY,
    QUERY_TYPE     varchar(2),
    OUT_PAT_ID     varchar(20),
    PAT_IN_HOS_ID  varchar(20),
    USER_SYS_ID    varchar(20),
    QUERY_TIME     timestamp
);

-- 报告卡与审核流程
-- 卡片处理流程记录：每次上报、审核、处理写一条；CARD_TYPE 处理时卡片所在状态（阶段），NEXT_STEP_STATE 处理后卡片状态（0 不改变卡片状态），
-- CARD_TYPE 58 为协作科室意见；HEAD_PROCESSE_DEPTMENT 相关（处理）部门，DUTY_DEPTMENT 责任科室，IS_COLLABORATION 0 需要协作科室
CREATE SEQUENCE SEQ_DATA_PROCESSING_LOG;
CREATE TABLE DATA_PROCESSING_LOG (
    ID                            numeric DEFAULT nextval('SEQ_DATA_PROCESSING_LOG') PRIMARY KEY,
    CARD_NO                       varchar(50),
    CARD_NAME                     varchar(200),
    CARD_TYPE                     numeric,
    NEXT_STEP_STATE               numeric,
    PROCESSE_OPINION              varchar(4000),
    PROCESSE_DATE                 timestamp,
    PROCESSE_DEPTMENT             varchar(200),
    PROCESSE_DEPTMENT_ID          varchar(50),
    PROCESSE_NAME                 varchar(100),
    PROCESSE_USER_ID              varchar(50),
    FIRST_TRIAL_RESULT            varchar(100),
    RETRIAL_RESULT                varchar(100),
    HEAD_PROCESSE_DEPTMENT        varchar(400),
    HEAD_PROCESSE_DEPTMENT_ID     varchar(400),
    DUTY_DEPTMENT                 varchar(400),
    DUTY_DEPTMENT_ID              varchar(400),
    REQUIRE_DATE                  timestamp,
    UNPASS_REASON                 varchar(4000),
    IMPROVED_POINT                varchar(4000),
    IS_COLLABORATION              varchar(1),
    TXT_DEPTCOLLABORATION_DEPT    varchar(400),
    TXT_DEPTCOLLABORATION_DEPTID  varchar(400),
    TXT_DEPTCOLLABORATION_OPNION  varchar(4000),
    TYPE                          varchar(2)
);
CREATE INDEX DATA_PROCESSING_LOG_CARD_NO ON DATA_PROCESSING_LOG (CARD_NO);
-- 典型案例、跟踪事件标记（各类卡片共用，按卡号）：CARD_TYPE 卡号的字母部分，CLASSIC_FLAG/TRACK_FLAG 1 是
CREATE TABLE CLASSIC_CASES (
    CARD_NO       varchar(50) PRIMARY KEY,
    CARD_TYPE     varchar(10),
    CLASSIC_FLAG  varchar(1) DEFAULT '0',
    CLASSIC_DATE  timestamp,
    TRACK_FLAG    varchar(1) DEFAULT '0',
    TRACK_DATE    timestamp
);
-- 调度室发给职能科室的消息（ZYARES_MESSAGE）的发送科室、发送人、接收科室名称，CANCEL_DATA 1 作废
ALTER TABLE ZYARES_MESSAGE ADD COLUMN SENDER_DEPT_NAME varchar(100), ADD COLUMN SENDER_DEPT_ID varchar(20), ADD COLUMN SENDER varchar(100),
    ADD COLUMN SENDER_CODE varchar(50), ADD COLUMN RECEIVE_DEPT_NAME varchar(100), ADD COLUMN CANCEL_DATA numeric(1) DEFAULT 0;

-- 消息记录（HIS公共消息，OA消息 MESSAGE_CLASS_ID 50001 也在此表）：列名为 MessageRecord 的属性名按单词加下划线；
-- MESSAGE_STATUS 1未处理，MESSAGE_TO_TYPE 1用户 10科室 100护士站 1000所有人；接收人、科室可为逗号分隔的多个
CREATE SEQUENCE SEQ_MESSAGE_RECORD;
CREATE TABLE MESSAGE_RECORD (
    AUTO_ID                     numeric PRIMARY KEY,
    MESSAGE_CLASS_ID            numeric,
    MESSAGE_TITLE               varchar(400),
    MESSAGE_CONTENT             varchar(4000),
    MESSAGE_CONTENT_ID_VARCHAR  varchar(200),
    MESSAGE_STATUS              varchar(20),
    MESSAGE_TO_TYPE             numeric,
    USER_SYS_ID                 varchar(4000),
    DEPT_ID                     varchar(4000),
    USER_ID                     varchar(4000),
    CREATE_TIME                 timestamp,
    READER                      varchar(4000),
    READ_TIME                   timestamp,
    SOURCE_USER                 varchar(20),
    SOURCE_DEPT                 varchar(20),
    COMM_AUTO_ID                numeric,
    FLAG_AUDIT                  numeric,
    CLEAR_STATUS                numeric,
    MESSAGE_KEYWORD             varchar(200),
    MESSAGE_KEYID               numeric,
    MESSAGE_RESULT              varchar(4000),
    MESSAGE_RELA_ID             numeric,
    DELFLAG                     varchar(1)
);
-- 待发送的手机短信：SEND_FLAG 0未发送，SOURSE 来源
CREATE SEQUENCE SEQ_PHONE_MESSAGE;
CREATE TABLE PHONE_MESSAGE (
    ID               numeric DEFAULT nextval('SEQ_PHONE_MESSAGE') PRIMARY KEY,
    SEND_PHONENUM    varchar(50),
    MESSAGE_CONTENT  varchar(4000),
    SEND_FLAG        numeric DEFAULT 0,
    SEND_TIME        timestamp,
    CREATE_TIME      timestamp,
    EXPECT_TIME      timestamp,
    SOURSE           varchar(100)
);
-- 护理追踪记录（卡片的追踪记录、护士意见）：REMARK_DATES/REMARK_CONTENTS/REMARKERS 为第二条记录
CREATE SEQUENCE SEQ_NURSE_TRACK_REMARK;
CREATE TABLE NURSE_TRACK_REMARK (
    REMARK_ID        numeric DEFAULT nextval('SEQ_NURSE_TRACK_REMARK') PRIMARY KEY,
    CARD_NO          varchar(50),
    REMARK_DATE      timestamp,
    REMARK_CONTENT   varchar(4000),
    REMARKER         varchar(100),
    REMARKER_SYS_ID  varchar(20),
    REMARK_DATES     timestamp,
    REMARK_CONTENTS  varchar(4000),
    REMARKERS        varchar(100),
    CREAT_DATE       timestamp
);
CREATE INDEX NURSE_TRACK_REMARK_CARD_NO ON NURSE_TRACK_REMARK (CARD_NO);
-- 卡片处理消息提醒：卡片处理后提醒原上报人（CARD_STATE 为处理后的卡片状态），IS_READ 1已读
CREATE SEQUENCE SEQ_MESSAGE_DEAL_DETAIL;
CREATE TABLE MESSAGE_DEAL_DETAIL (
    ID                  numeric DEFAULT nextval('SEQ_MESSAGE_DEAL_DETAIL') PRIMARY KEY,
    CARD_NO             varchar(50),
    CARD_NAME           varchar(200),
    CARD_STATE          varchar(20),
    CARD_TYPE           varchar(20),
    REPORT_USER_SYS_ID  varchar(20),
    CREATE_TIME         timestamp DEFAULT now(),
    IS_READ             numeric(1) DEFAULT 0,
    READ_TIME           timestamp
);

-- 医护不良事件报告卡：医疗（PAGE_TYPE 1，卡号 ME）、医技（11，MT）、护理（2，NE）、用药错误（8，MDE）、用药临界差错（9，CEE）同表；
-- 卡号为前缀+日期+序号（序号即 CARD_ID，取自 SEQ_MEDICAL_ADVERSE_EVENT），REPORT_CARD_STATE 卡片状态，CANCEL_DATA 作废标志（0有效 1作废），
-- EVENT_TYPE_CHILD_CHILD、EVENT_TYPE_CHILD_CHILD_CHILD 三、四级事件类型（统计条件中的 MM），IMAGE_URL 上传的图片
CREATE SEQUENCE SEQ_MEDICAL_ADVERSE_EVENT;
CREATE TABLE MEDICAL_ADVERSE_EVENT (
    CARD_ID                      numeric PRIMARY KEY,
    CARD_NO                      varchar(50) UNIQUE,
    PAGE_TYPE                    numeric,
    REPORT_CARD_STATE            numeric,
    CANCEL_DATA                  numeric(1) DEFAULT 0,
    HOSPITAL_ID                  varchar(400),
    CREAT_DATE                   timestamp,
    LAST_UPDATE_DATE             timestamp,
    LAST_UPDATE_BY               varchar(400),
    CONVERT_CARD_FROM            varchar(4000),
    NURSE_EVENT_CHILD_CARD_NO    varchar(400),
    INOROUT_PAT                  varchar(400),
    PAT_IN_HOS_ID                varchar(400),
    PAT_NAME                     varchar(400),
    PAT_BED_CODE                 varchar(400),
    PAT_DEPT_NAME                varchar(400),
    PAT_DEPT_ID                  varchar(400),
    PAT_SEXNAME                  varchar(400),
    PAT_AGE                      varchar(400),
    PAT_IN_HOS_TIME              timestamp,
    PROFESSION_ID                varchar(400),
    OTHER_PROFESSION             varchar(400),
    PAT_PHONE_M                  varchar(400),
    EDUCATION_DEGRE              varchar(400),
    DIAGNOSE_NAME                varchar(4000),
    SPECIAL_PATIENT              varchar(400),
    SPECIAL_PATIENT_TYPE         varchar(400),
    OTHER_SPECIAL_PATIENT        varchar(400),
    HEAD_NAME                    varchar(400),
    FAMILY_NOTICE                varchar(400),
    NO_FAMILY_NOTICE             varchar(400),
    FAMILY_NAME                  varchar(400),
    FAMILY_SEX                   varchar(400),
    FAMILY_AGE                   varchar(400),
    FAMILY_PHONE                 varchar(400),
    PATIENT_RESPONSE             varchar(4000),
    NURSE_LEVEL_TOPAT            varchar(400),
    NURSE_WORK_YEAR              varchar(400),
    NURSE_YEAR_HERE              varchar(400),
    NURSE_LEVENT_PY              varchar(400),
    DOC_WORK_YEAR                varchar(400),
    IS_VOLUNTARY_REPORTING       varchar(400),
    BAN_CI                       varchar(400),
    IS_COMPLAINT                 varchar(400),
    IS_PARTY                     varchar(400),
    EDUCATION                    varchar(400),
    IS_TRAIN                     varchar(400),
    PAT_NUM                      varchar(400),
    CRITICAL_PAT_NUM             varchar(400),
    NURSER_NUM                   varchar(400),
    WORK_NUM                     varchar(400),
    IS_PREVENTION                varchar(400),
    WORK_NURSE                   varchar(400),
    WORKING_LIFE                 varchar(400),
    PROFESSION_RANKS             varchar(400),
    WARD_ID                      varchar(400),
    PY_PATIENTS_NUMBER           varchar(400),
    PY_NURSING_NUMBER            varchar(400),
    ADL                          varchar(400),
    BRADEN                       varchar(400),
    MORSE                        varchar(400),
    PIPE_SLIP_SCORE              varchar(400),
    EVENT_DATE                   timestamp,
    EVENT_DATE_TYPE              varchar(400),
    EVENT_PLACE_PARENT_ID        numeric,
    EVENT_PLACE_CHILD            varchar(400),
    EVENT_PLACE_OTHER            varchar(4000),
    EVENT_ENVIRONMENT_STATE      numeric,
    EVENT_ENVIROMENT_STATE_OTHER varchar(400),
    EVENT_PASS                   varchar(4000),
    EVENT_GRATE                  numeric,
    EVENT_GRATE_CHILD            numeric,
    EVENT_GRATE_CHILD_NODES      numeric,
    EMERGENCY                    varchar(400),
    EVENT_TYPE_PARENT_ID         numeric,
    EVENT_TYPE_CHILD             varchar(400),
    EVENT_TYPE_OTHER             varchar(4000),
    EVENT_TYPE_CHILD_CHILD       varchar(400),
    EVENT_TYPE_CHILD_CHILD_CHILD varchar(400),
    IS_WEATHER_CATHETER_EVENTS   varchar(400),
    NOW_TRANSFUSION_MEDICAL      varchar(400),
    BAD_CONSEQUENCE              varchar(4000),
    HAS_BAD_CONSEQUENCE          varchar(400),
    MEDICAL_ISSUE                varchar(400),
    SIMILAR_EVENTS               varchar(50),
    IS_COMPLAINT_TY              varchar(400),
    COMLIAINT_LEVEL              varchar(400),
    IS_QUALIFIED                 varchar(400),
    REMEDY_METHOD                varchar(4000),
    OTHER_EVENT                  varchar(4000),
    INPEOPLE                     varchar(400),
    INFORMPEOPLE                 varchar(400),
    RELEVANT_FACTOR              varchar(4000),
    JTRELEVANT_FACTOR            varchar(4000),
    MANAGE_CASE                  varchar(4000),
    EVENT_QUALITY                varchar(400),
    EVENT_PROPERTY               varchar(400),
    OTHER_PROPERTY               varchar(400),
    MAIN_PEO                     varchar(400),
    BOTTOM_PEO                   varchar(400),
    EXO_PEO                      varchar(400),
    PERSON_SEX                   varchar(400),
    HAPPEN_EVIRONMENT            varchar(400),
    INJURY_PEOPLE                varchar(400),
    DEATH_PEOPLE                 varchar(400),
    EVENT_MEDICAL_STATE          varchar(400),
    FAN_CHANG_ONE                varchar(400),
    FAN_CHANG_TWO                varchar(400),
    FAN_CHANG_THREE              varchar(400),
    FAN_CHANG_FOUR               varchar(400),
    FAN_CHANG_FIVE               varchar(400),
    FAN_CHANG_SIX                varchar(400),
    FAN_CHANG_SEVEN              varchar(400),
    FAN_CHANG_EIGHT              varchar(400),
    BP_BEFORE                    varchar(400),
    P_BEFORE                     varchar(400),
    R_BEFORE                     varchar(400),
    T_BEFORE                     varchar(400),
    MENTAL_STATE_BEFORE          varchar(400),
    OTHER_MENTAL_STATE_BEFORE    varchar(400),
    SPORT_BEFORE                 varchar(400),
    BP_AFTER                     varchar(400),
    P_AFTER                      varchar(400),
    R_AFTER                      varchar(400),
    T_AFTER                      varchar(400),
    MENTAL_STATE_AFTER           varchar(400),
    OTHER_MENTAL_STATE_AFTER     varchar(400),
    SPORT_AFTER                  varchar(400),
    PROCESSING_RESULTS           varchar(400),
    OTHER_PROCESSING_RESULTS     varchar(4000),
    TREATMENT_METHOD             varchar(400),
    OTHER_TREATMENT_METHOD       varchar(4000),
    MONEY                        varchar(400),
    RESPONSIBLE_HANDLING         varchar(400),
    OTHER_RESPONSIBLE_HANDLING   varchar(400),
    DOCTOR_PHONE                 varchar(400),
    HOSPITAL_CONTENT             varchar(4000),
    DOCTOR_DUTY                  varchar(400),
    OTHER_DOCTOR_DUTY            varchar(400),
    PAT_DUTY                     varchar(400),
    OTHER_PAT_DUTY               varchar(400),
    PAT_SHORT_MS                 varchar(4000),
    DEAL_RESULTS                 varchar(400),
    OTHER_DEAL_RESULTS           varchar(4000),
    YUAN                         varchar(400),
    DEAL_FANGSHI                 varchar(400),
    OTHER_DEAL_FANGSHI           varchar(400),
    DEAL_TODUTYER                varchar(400),
    OTHER_DEAL_TODUTYER          varchar(400),
    INTERVERTION                 varchar(4000),
    INTERVERTION_ONE             varchar(4000),
    INTERVERTION_TWO             varchar(4000),
    INTERVERTION_THREE           varchar(4000),
    METHOD_SELECT                varchar(4000),
    METHOD_SELECTONE             varchar(4000),
    METHOD_SELECTTWO             varchar(4000),
    METHOD_SELECTTHREE           varchar(4000),
    METHOD_SELECTFOUR            varchar(4000),
    FIND_ERRORDATE               timestamp,
    MEDICAL_TYPE_CX              varchar(400),
    USAGE_CX                     varchar(400),
    CONSUMPTIONCX                varchar(400),
    INTERACTION_CX               varchar(400),
    OTHER_MEDICAL_TYPE_CX        varchar(400),
    PATIENT_INJURY_CX            varchar(400),
    DEATH_REASON_CX              varchar(400),
    DEATH_TIME_CX                timestamp,
    SALVAGE_MEASURES_CX          varchar(4000),
    DISABILITY_CX                varchar(400),
    TEMPORARY_DISABILITY_CX      varchar(400),
    RECOVERY_PROCESS_CX          varchar(4000),
    PRESCRIPTION_CX              varchar(400),
    DRUGS_CX                     varchar(400),
    ENVIRONMENTAL_CX             varchar(400),
    PEOPLE_CX                    varchar(400),
    OTHER_ERROR_REASON_CX        varchar(4000),
    PHYSICIAN_CX                 varchar(400),
    PHARMACIST_CX                varchar(400),
    NURSE_CX                     varchar(400),
    PATIENTS_CX                  varchar(400),
    OTHER_PEOPLE_CX              varchar(400),
    PAT_IDENTITY_CX              varchar(400),
    QUAITY_CX                    varchar(400),
    ERROR_LEVEL                  varchar(400),
    DRUG_COMMON_NAME             varchar(400),
    DRUG_COMMODITY_NAME          varchar(400),
    DRUG_DOSAGEFORM              varchar(400),
    DRUG_SPECIFICATIONS          varchar(400),
    DRUG_MANUFACTURER            varchar(400),
    IS_USER_ERROR_DRUG           varchar(400),
    ERROR_INVOLVE_PAT            varchar(400),
    FIND_WRONG_PEO               varchar(400),
    OTHER_FIND_WRONG_PEO         varchar(400),
    OTHER_WRONG_PEO              varchar(400),
    OTHER_WRONG_PEOPLE           varchar(400),
    HAVE_DRUG_LABEL              varchar(400),
    ERRORFINDING_NAME            varchar(400),
    TRIGGERERROR_NAME            varchar(400),
    OTHER_NAME                   varchar(400),
    REPORT_DATE                  timestamp,
    REPORT_DEPT_NAME             varchar(400),
    REPORT_DEPT_ID               varchar(400),
    REPORT_POSITION              numeric,
    REPORT_POSITION_OTHER        varchar(400),
    REPORT_TITLE_PARENT_ID       numeric,
    REPORT_TITLE_CHILD           varchar(400),
    REPORT_TITLE_OTHRT           varchar(400),
    REPORT_USER_SYS_ID           varchar(400),
    REPORTER                     varchar(400),
    REPORT_PHONE                 varchar(400),
    EMAIL                        varchar(400),
    POSITION                     varchar(400),
    NURSING_DEPARTMENT_OPINION   varchar(4000),
    NURSING_DEPARTMENTSIG_NATURE varchar(400),
    NURSING_DEPARTMENTSIG_TIME   timestamp,
    TRACE_DEPT                   varchar(400),
    TRACE_MAN                    varchar(400),
    TRACE_DATE                   timestamp,
    IS_DEAL                      varchar(400),
    DEAL_CONTENT                 varchar(4000),
    IS_SUCCESS_ASSESS            varchar(400),
    CONTINU_IMPRO                varchar(4000),
    DISCUSS_DEPT                 varchar(400),
    DISCUSS_DATE                 timestamp,
    DISCUSS_HOST                 varchar(400),
    DISCUSS_TAKER                varchar(400),
    DISCUSS_PARTICIPANTS         varchar(4000),
    DISCUSS_EVENT_COURSE         varchar(4000),
    DISCUSS_SCIENTIFIC_COMMITTEE varchar(4000),
    DISCUSS_DEPT_OPINIONS        varchar(4000),
    DISCUSS_MEASURES             varchar(4000),
    IMAGE_URL                    varchar(4000)
);
-- 医护不良事件的子数据，按 MEDICAL_CARD_NO（卡号）属于一张卡片：事件前患者状态、事件情况（原因）、当事人（行政后勤类卡片也用）
CREATE SEQUENCE SEQ_MEDICAL_EVENT_PAT_STATE;
CREATE TABLE MEDICAL_EVENT_PAT_STATE (
    AUTO_ID              numeric DEFAULT nextval('SEQ_MEDICAL_EVENT_PAT_STATE') PRIMARY KEY,
    MEDICAL_CARD_NO      varchar(50),
    CREATE_DATE          timestamp,
    PAT_STATE_PARENT_ID  numeric,
    PAT_STATE_CHILD      varchar(400),
    PAT_STATE_OTHER      varchar(4000)
);
CREATE INDEX MEDICAL_EVENT_PAT_STATE_CARD_NO ON MEDICAL_EVENT_PAT_STATE (MEDICAL_CARD_NO);
CREATE SEQUENCE SEQ_MEDICAL_EVENT_CASE;
CREATE TABLE MEDICAL_EVENT_CASE (
    AUTO_ID               numeric DEFAULT nextval('SEQ_MEDICAL_EVENT_CASE') PRIMARY KEY,
    MEDICAL_CARD_NO       varchar(50),
    CREATE_DATE           timestamp,
    EVENT_CASE_PARENT_ID  numeric,
    EVENT_CASE_CHILD      varchar(400),
    EVENT_CASE_OTHER      varchar(4000)
);
CREATE INDEX MEDICAL_EVENT_CASE_CARD_NO ON MEDICAL_EVENT_CASE (MEDICAL_CARD_NO);
CREATE SEQUENCE SEQ_MEDICAL_ADVERSE_EVENT_PERSON;
CREATE TABLE MEDICAL_ADVERSE_EVENT_PERSON (
    AUTO_ID                 numeric DEFAULT nextval('SEQ_MEDICAL_ADVERSE_EVENT_PERSON') PRIMARY KEY,
    MEDICAL_CARD_NO         varchar(50),
    CREATE_DATE             timestamp,
    PERSON_NAME             varchar(100),
    PERSON_SYS_ID           varchar(20),
    NRSELEVENT              varchar(400),
    PERSON_DEPT_NAME        varchar(100),
    PERSON_DEPT_ID          varchar(20),
    PERSON_POSITION_ID      numeric,
    PERSON_POSITION_OTHER   varchar(400),
    PERSON_TITLE_PARENT_ID  numeric,
    PERSON_TITLE_CHILD      varchar(400),
    PERSON_TITLE_OTHER      varchar(400),
    PERSON_WORK_AGE         varchar(400),
    NURSE_WORK_YEARSH       varchar(400),
    NURSE_WORKYEAR_HERESH   varchar(400),
    DOCTOR_WORK_YEARSH      varchar(400),
    NURSE_LEVENTSH          varchar(400),
    PERSON_STATE_ID         numeric,
    PERSON_STATE_OTHER      varchar(400),
    ORDER_INDEX             numeric
);
CREATE INDEX MEDICAL_ADVERSE_EVENT_PERSON_CARD_NO ON MEDICAL_ADVERSE_EVENT_PERSON (MEDICAL_CARD_NO);
-- 用药错误卡片的相关药品
CREATE SEQUENCE SEQ_ERROR_RELATED_DRUGS;
CREATE TABLE ERROR_RELATED_DRUGS (
    AUTO_ID        numeric DEFAULT nextval('SEQ_ERROR_RELATED_DRUGS') PRIMARY KEY,
    CARD_NO        varchar(50),
    GENERIC_NAME   varchar(400),
    TRADE_NAME     varchar(400),
    DOSAGE_FORM    varchar(400),
    SPECIFICATION  varchar(400),
    MANUFACTURER   varchar(400)
);
CREATE INDEX ERROR_RELATED_DRUGS_CARD_NO ON ERROR_RELATED_DRUGS (CARD_NO);

-- 医务人员职业暴露（感染性）事件报告卡：卡号 OIE+日期+序号（序号即 AUTO_ID，取自 SEQ_OCCUPATION_IN_INFECT）；
-- 卡片状态列为 EXAMINE_VERIFY_RESULT，REPORT_CARD_STATE 是它的只读副本（按状态改卡片时改 EXAMINE_VERIFY_RESULT）
CREATE SEQUENCE SEQ_OCCUPATION_IN_INFECT;
CREATE TABLE OCCUPATION_IN_INFECT (
    AUTO_ID                        numeric PRIMARY KEY,
    CARD_NO                        varchar(50) UNIQUE,
    EXAMINE_VERIFY_RESULT          numeric,
    REPORT_CARD_STATE              numeric GENERATED ALWAYS AS (EXAMINE_VERIFY_RESULT) STORED,
    USER_DEPT_NAME                 varchar(400),
    USER_NAME                      varchar(400),
    SEX_NAME                       varchar(400),
    PAT_AGE                        varchar(400),
    TELPHONE                       varchar(400),
    JOB_CATEGORY                   varchar(400),
    VACCINATION_BEFORE             varchar(400),
    INOCULATION_TIME               varchar(400),
    HIV_INFECT                     varchar(400),
    HEPATITIS_B_VIRUS              varchar(400),
    HEPATITIS_C_VIRUS              varchar(400),
    SYPHILIS                       varchar(400),
    OTHER_INFECT_HISTORY           varchar(4000),
    OPENASSEMBLY_TIME              timestamp,
    OPENASSEMBLY_PLACE             varchar(400),
    OPENASSEMBLY_PART              varchar(400),
    OPENASSEMBLY_TYPE              varchar(400),
    OPENASSEMBLYTYPE_JCBL          varchar(400),
    OPENASSEMBLYTYPE_OTHER         varchar(400),
    OPENASSEMBLYTYPE_OTHER_CX      varchar(400),
    EXPOSURE_DEGREE                varchar(400),
    SHARP_EXPOSURE_TYPES           varchar(400),
    OTHER_SHARP_EXPOSURE_TYPES     varchar(400),
    BLOOD_BODY_FLUID_POLLUTION     varchar(400),
    WHAT_OPERATION_PERFORMED       varchar(400),
    OTHER_WHAT_OPERATION_PERFORMED varchar(4000),
    BLOOD_BORNE_DISEASES           varchar(400),
    LOCAL_TREATMENT_AFTER_EXPOSURE varchar(4000),
    WHETHER_RECEIVE_PREVENTIVE     varchar(400),
    PAT_NAME                       varchar(400),
    PAT_IN_HOS_CODE                varchar(400),
    SOURCE_BLOOD_BORNE             varchar(400),
    HOSPITAL_ID                    varchar(400),
    OTHER_SOURCE_BLOOD_BORNE       varchar(400),
    REPORT_TIME                    timestamp,
    REPORTR_NAME                   varchar(400),
    REPORTR_DEPT_NAME              varchar(400),
    REPORTER_USER_ID               varchar(400),
    REPORTR_DEPT_ID                varchar(400),
    EVENT_GRATE                    varchar(400),
    EVENT_GRATE_CHILD              varchar(400),
    SPECIAL_PATIENT                varchar(400),
    SPECIAL_PATIENT_TYPE           varchar(400),
    OTHER_SPECIAL_PATIENT          varchar(400),
    BAN_CI                         varchar(400),
    OTHER_OPENASSEMBLY_TYPE        varchar(400),
    NM                             varchar(400),
    OTHER_NM                       varchar(400),
    PREVENTION                     varchar(400),
    OTHER_PREVENTION               varchar(400),
    TREATMENT_MEASURES             varchar(4000),
    OTHER_TREATMENT_MEASURES       varchar(400),
    HEAD_NAME                      varchar(400),
    EXPOSURE_PROCESS               varchar(4000),
    NAME                           varchar(400),
    TDSEXNAME                      varchar(400),
    WORK_AGE_YEAR                  varchar(400),
    WORK_AGE_MONTH                 varchar(400),
    DEPT_NAME                      varchar(400),
    INJURY_TIME                    timestamp,
    INJURY_WEEK                    varchar(400),
    EDUCATION_SC                   varchar(400),
    TITLE_SC                       varchar(400),
    TELEPHONE                      varchar(400),
    RESULT                         varchar(4000),
    RELATED_TRAIN                  varchar(400),
    PAT_NAME_SC                    varchar(400),
    PAT_TEL_SC                     varchar(400),
    PAT_IN_HOS_NUM_SC              varchar(400),
    USER_IN_HOS_CODE               varchar(400),
    WHETHER_HEPATITIS_BVACCINE     varchar(400),
    INJECTION_TIME                 varchar(400),
    HEPATITIS_BVACCINE             varchar(400),
    WORK_CATEGORY                  varchar(400),
    INJURY_PLACE                   varchar(400),
    SHARP_SPECIES                  varchar(400),
    INJURY_REASON                  varchar(400),
    WHETHER_USER                   varchar(400),
    SHARP_PURPOSE                  varchar(400),
    WHETHER_RIGHT_OPERATION        varchar(400),
    WHETHER_SHARP_BLOOD_POLLUTION  varchar(400),
    WHETHER_BLOOD_DISEASE          varchar(400),
    WHETHER_WITH_PAT               varchar(400),
    WHETHER_HEPATITISB             varchar(400),
    WHETHER_HEPATITIS_BSURFACE_SC  varchar(400),
    WHETHER_HEPATITISC             varchar(400),
    WHETHER_AIDS                   varchar(400),
    WHETHER_SYPHILIS               varchar(400),
    WHETHER_SYPHILIS_RPR           varchar(400),
    WHETHER_SYPHILIS_TPPOSITIVE    varchar(400),
    BLOODTESTRESULT                varchar(4000),
    EXPOSURE_SOURCE_INSPECTION     varchar(4000),
    EXPOSED_PERSON_INSPECTION      varchar(4000),
    BEFORE_OPERATION               varchar(400),
    WOUND_TREATMENT_CHECK          varchar(400),
    SHARP_SITE                     varchar(400),
    HAND_SHARP                     varchar(400),
    INJURY_EXTENT                  varchar(400),
    SHARP_USER                     varchar(400),
    USER_CHECK_COST                varchar(400),
    PAT_CHECK_COST                 varchar(400),
    USER_PREVENT_TREAT_COST        varchar(400),
    PAT_PREVENT_TREAT_COST         varchar(400),
    OTHER_COST                     varchar(400),
    TOTAL_COST                     varchar(400),
    OFF_JOB_DAYS                   varchar(400),
    INJURY_PROCESS                 varchar(4000),
    REPORTER                       varchar(400),
    REPORT_DEPT                    varchar(400),
    REPORT_DATE                    timestamp,
    MANGER_NAME                    varchar(400),
    REMARK                         varchar(4000),
    TREATMENT_MEASURES_SC          varchar(4000),
    BADTHING_NAME                  varchar(400),
    EVENT_PROCESS_PASS             varchar(4000),
    REPORT_POSTIONWY               varchar(400),
    BADEVENT_CLASS                 varchar(400),
    GIVE_DEAL_METHOD               varchar(4000),
    REASON_AND_DEAL                varchar(4000),
    READ_DATE                      timestamp,
    READ_MAN                       varchar(400),
    HEADER                         varchar(400),
    REPORT_DATEWY                  timestamp,
    PAT_DEPT                       varchar(400),
    PAT_SEX                        varchar(400),
    PAT_AGE_PAT                    varchar(400),
    CONTACT_VOLUME                 varchar(400),
    CONTACT_TIME                   varchar(400),
    EXPOSED_BODY_FLUIDS            varchar(400),
    EXPOSED_OCCUR_ACTIONS          varchar(400),
    OTHER_EXPOSED_OCCUR_ACTIONS    varchar(400),
    IMAGE_URL                      varchar(4000)
);
-- 持续改进（分析意见），按 CARD_NO 属于一张职业暴露或医护不良事件卡片
CREATE SEQUENCE SEQ_OCCUPATION_CONTINUOUS_IMPROVEMENT;
CREATE TABLE OCCUPATION_CONTINUOUS_IMPROVEMENT (
    AUTO_ID       numeric DEFAULT nextval('SEQ_OCCUPATION_CONTINUOUS_IMPROVEMENT') PRIMARY KEY,
    CARD_NO       varchar(50),
    ANALY_DATE    timestamp,
    ANALY_OPION   varchar(4000),
    ANALY_RESULT  varchar(4000)
);
CREATE INDEX OCCUPATION_CONTINUOUS_IMPROVEMENT_CARD_NO ON OCCUPATION_CONTINUOUS_IMPROVEMENT (CARD_NO);
-- 职业暴露接触情况跟踪记录：暴露后第 CONTACT_DAYS 天的检查结果（天数见 DICT_EXPOSED_TRACE）
CREATE SEQUENCE SEQ_OCCUPATIONAL_TRACKING_RECORD;
CREATE TABLE OCCUPATIONAL_TRACKING_RECORD (
    RECORD_ID          numeric DEFAULT nextval('SEQ_OCCUPATIONAL_TRACKING_RECORD') PRIMARY KEY,
    CARD_NO            varchar(50),
    CONTACT_DAYS       varchar(20),
    EXPOSURE_TYPE      varchar(400),
    SHOW_LABELS        varchar(400),
    INSPECT_DATE       timestamp,
    HBV_ANTIGEN        varchar(400),
    HBV_ANTIBODY       varchar(400),
    HBV_E_ANTIGEN      varchar(400),
    HBV_E_ANTIBODY     varchar(400),
    HBV_CORE_ANTIBODY  varchar(400),
    HCV_ANTIBODY       varchar(400),
    HIV_ANTIBODY       varchar(400),
    SYPHILIS_ANTIBODY  varchar(400),
    DRUG_TYPE          varchar(400)
);
CREATE INDEX OCCUPATIONAL_TRACKING_RECORD_CARD_NO ON OCCUPATIONAL_TRACKING_RECORD (CARD_NO);
-- 发给院感系统（ZYHIMS）的消息（ZyhimsMessageModel），院感系统读取：MESSAGE_CONTENT_ID_VARCHAR 来源科室，IS_READ 1已读，CANCEL_DATA 1作废
CREATE SEQUENCE SEQ_ZYHIMS_MESSAGE;
CREATE TABLE ZYHIMS_MESSAGE (
    MESSAGE_ID                  numeric DEFAULT nextval('SEQ_ZYHIMS_MESSAGE') PRIMARY KEY,
    MESSAGE_TILE                varchar(400),
    MESSAGE_INFO                varchar(4000),
    MESSAGE_FROM                varchar(100),
    MESSAGE_LEVEL               numeric,
    CLINICAL_DEPT_SHOW          varchar(1),
    CLINICAL_DEPT_USER          varchar(100),
    CLINICAL_DEPT_NAME          varchar(100),
    ADMIN_SHOW                  numeric,
    INFECTION_DEPT_USER         varchar(100),
    IS_READ                     numeric(1) DEFAULT 0,
    CANCEL_DATA                 numeric(1) DEFAULT 0,
    MESSAGE_CONTENT_ID_VARCHAR  varchar(200),
    CREATE_TIME                 timestamp DEFAULT now()
);

-- 用户的签名图片（打印卡片时显示上报人、处理人的签名），BLACK_PIC 为图片地址或 base64 内容
CREATE TABLE USER_BLACK_PIC (
    USER_SYS_ID  varchar(20) PRIMARY KEY,
    BLACK_PIC    text
);

-- 行政后勤/治安/其他（AL、PS、OE）、药物不良反应（DE）、可疑医疗器械（SM）、投诉（CPE）、门诊不良事件（OPB）报告卡

-- 行政后勤、治安、其他不良事件报告卡：卡号 CARD_NO，状态列 CARD_TYPE，CANCEL_DATA 1为已作废；ADVERSE_EVENT_TYPE 3行政后勤 4治安 5其他；
-- ALOGISTICS_EVENT_TYPE(_CHILD)、PUBLIC_ORDER_EVENT_TYPE 为 ALOGISTICS_EVENT_TYPE 的 TYPE_ID；当事人在 MEDICAL_ADVERSE_EVENT_PERSON；DISCUSS_* 讨论记录
CREATE SEQUENCE SEQ_ADMIN_ADVERSE_EVENT;
CREATE TABLE ADMIN_ADVERSE_EVENT (
    AUTO_ID                        numeric,
    CARD_NO                        varchar(30) PRIMARY KEY,
    CARD_NAME                      varchar(50),
    CARD_TYPE                      numeric,
    CANCEL_DATA                    numeric(1) DEFAULT 0,
    ADVERSE_EVENT_TYPE             numeric,
    HOSPITAL_ID                    varchar(20),
    CONVERT_CARD_FROM              varchar(200),
    HAPPEN_DATE                    timestamp,
    DATE_TYPE                      varchar(20),
    BAN_CI                         varchar(50),
    EVENT_TOOK_PLACE               varchar(50),
    EVENT_TOOK_PLACE_CHILD         varchar(200),
    OTHER_EVENT_TOOK_PLACE         varchar(200),
    AFTER_EVENT                    varchar(4000),
    EVENT_LEVEL                    numeric,
    EVENT_GRATE_CHILD              numeric,
    EVENT_GRATE_CHILD_NODES        numeric,
    CASE_EVENT_HAPPEN              varchar(4000),
    BAD_EVENT_RESULT               varchar(50),
    BAD_EVENT_DETAILED             varchar(4000),
    MDEICAL_TANGLE                 varchar(50),
    SIMILAR_EVENTS                 varchar(50),
    REMEDIAL_MEASURE               varchar(4000),
    ISQUALIFIED                    numeric,
    ALOGISTICS_EVENT_TYPE          varchar(50),
    ALOGISTICS_EVENT_TYPE_CHILD    varchar(200),
    OTHER_ALOGISTICS_EVENT_TYPE    varchar(200),
    PUBLIC_ORDER_EVENT_TYPE        varchar(50),
    OTHER_PUBLIC_ORDER_EVENT_TYPE  varchar(200),
    OTHER_ADVERSE_EVENT_NAME       varchar(200),
    OTHER_EVENT                    varchar(4000),
    INPEOPLE                       varchar(200),
    INFORMPEOPLE                   varchar(200),
    RELEVANT_FACTOR                varchar(400),
    JTRELEVANT_FACTOR              varchar(4000),
    MANAGE_CASE                    varchar(4000),
    INOROUT_PAT                    varchar(20),
    PAT_IN_HOS_CODE                varchar(50),
    PAT_NAME                       varchar(50),
    SEX_NAME                       varchar(10),
    PAT_AGE                        varchar(20),
    PAT_BED_CODE                   varchar(20),
    PAT_IN_DEPT_NAME               varchar(100),
    DIAGNOSE_NAME                  varchar(400),
    HEAD_NAME                      varchar(50),
    SPECIAL_PATIENT                varchar(20),
    SPECIAL_PATIENT_TYPE           varchar(200),
    OTHER_SPECIAL_PATIENT          varchar(200),
    PRSFESSIONAL_LIST              varchar(200),
    OTHER_PRSFESSIONAL_LIST        varchar(200),
    REPORT_DATE                    timestamp,
    REPORT_DEPT_NAME               varchar(100),
    REPORT_DEPT_ID                 varchar(20),
    REPORT_POSITION                varchar(20),
    OTHER_REPORT_POSITION          varchar(200),
    REPORT_TITLE                   varchar(20),
    REPORT_TITLE_CHILD             varchar(50),
    OTHER_REPORT_TITLE             varchar(200),
    USER_SYS_ID                    varchar(20),
    REPORTER                       varchar(50),
    LAST_UPDATE_DATE               timestamp,
    LAST_UPDATE_BY                 varchar(50),
    DISCUSS_DEPT                   varchar(100),
    DISCUSS_DATE                   timestamp,
    DISCUSS_HOST                   varchar(50),
    DISCUSS_TAKER                  varchar(50),
    DISCUSS_PARTICIPANTS           varchar(400),
    DISCUSS_EVENT_COURSE           varchar(4000),
    DISCUSS_SCIENTIFIC_COMMITTEE   varchar(4000),
    DISCUSS_DEPT_OPINIONS          varchar(4000),
    DISCUSS_MEASURES               varchar(4000)
);

-- 药物不良反应/事件报告卡（旧版）：卡号 CARD_ID（CARD_NO 为同值的生成列），状态列 EXAMINE_VERIFY_RESULT，CANCEL_DATA 1为已作废；
-- ONLINE_REPORT 网上直报、IS_IN_COURSE_RECORD 已写入病程记录（查询条件用）；列注释“名称_序号”为查询列表可选的列
CREATE TABLE DRUG_BAD_ACTION (
    CARD_ID                       varchar(30) PRIMARY KEY,
    CARD_NO                       varchar(30) GENERATED ALWAYS AS (CARD_ID) STORED,
    EXAMINE_VERIFY_RESULT         numeric,
    CANCEL_DATA                   numeric(1) DEFAULT 0,
    ONLINE_REPORT                 varchar(2),
    IS_IN_COURSE_RECORD           varchar(2),
    USER_SYS_ID                   varchar(20),
    DEPT_ID                       varchar(20),
    DEPT_NAME                     varchar(100),
    REPORTER_NAME                 varchar(50),
    HOSPITAL_ID                   varchar(20),
    CARD_TYPE                     varchar(20),
    ENCODE                        varchar(50),
    NEW_REPORT                    varchar(20),
    REPORT_TYPE                   varchar(20),
    SERIOUS_ADVERSE_REACTE        varchar(200),
    REPORT_UNIT_TYPE              varchar(20),
    OTHER_REPORT_UNIT_TYPE        varchar(200),
    INOROUT_PAT                   varchar(20),
    PAT_IN_HOS_CODE               varchar(50),
    PAT_IN_HOS_ID                 varchar(50),
    PATOUT_OR_INHOS_RADIO         varchar(20),
    PAT_NAME                      varchar(50),
    SEX_NAME                      varchar(10),
    PAT_AGE                       varchar(20),
    AGE                           varchar(20),
    NATION                        varchar(50),
    PAT_WEIGHT                    numeric,
    CONTACT_PHONE                 varchar(50),
    HEAD_NAME                     varchar(50),
    SPECIAL_PATIENT               varchar(20),
    SPECIAL_PATIENT_TYPE          varchar(200),
    OTHER_SPECIAL_PATIENT         varchar(200),
    PAST_DIAGNOSE_NAME            varchar(400),
    HOSPITAL_NAME                 varchar(200),
    OUT_OR_IN_CODE                varchar(50),
    PAST_DRUG_BAD_ACTION          varchar(20),
    PAST_DRUG_BAD_ACTION_DES      varchar(4000),
    FAMILY_DRUG_BAD_ACTION        varchar(20),
    FAMILY_DRUG_BAD_ACTION_DES    varchar(4000),
    RELATED_IMPORT_INFO           varchar(400),
    ALLERGIC_HISTORY              varchar(400),
    OTHER_RELATED_IMPORT_INFO     varchar(400),
    DRUG_BAD_ACTION_NAME          varchar(400),
    DRUG_BAD_ACTION_TIME          timestamp,
    DRUG_BAD_ACTION_PROCESS       varchar(4000),
    EVENT_GRATE                   numeric,
    EVENT_GRATE_CHILD             numeric,
    EVENT_GRATE_CHILD_NODES       numeric,
    DRUG_BAD_ACTION_RESULT        varchar(50),
    DRUG_BAD_ACTION_SEQUELA       varchar(400),
    DEATH_REASON                  varchar(400),
    DEATH_TIME                    timestamp,
    SYMPTOM_ALLEVIATE             varchar(50),
    AGAIN_USE_DRUG_SHOW_BAD       varchar(50),
    AFFECT_PAST_DIAGNOSE          varchar(50),
    REPORTER_APPRAISE             varchar(50),
    REPORTER_AUTOGRAPH            varchar(50),
    REPORT_UNIT_APPRAISE          varchar(50),
    REPORT_UNIT_AUTOGRAPH         varchar(50),
    REPORTER_CONTACT_PHONE        varchar(50),
    REPORTER_PROFESSION           varchar(50),
    OTHER_REPORTER_PROFESSION     varchar(200),
    MAIL_BOX                      varchar(100),
    REPORTER_INFO_AUTOGRAPH       varchar(50),
    REPORT_POSITION               numeric,
    REPORT_POSITION_OTHER         varchar(200),
    REPORT_UNIT_NAME              varchar(200),
    REPORT_UNIT_CONTACTER         varchar(50),
    REPORT_UNIT_PHONE             varchar(50),
    REPORT_DATE                   timestamp,
    MANUFACTURE_MESSAGE_SOURCE    varchar(50),
    OTHER_MESSAGE_SOURCE          varchar(200),
    REMARK                        varchar(4000),
    REMARKT                       varchar(4000),
    BAN_CI                        varchar(50),
    ISQUALIFIED                   numeric,
    DRUG_BAD varchar(20),
    DRUG_BAD1 varchar(20),
    DRUG_EVENT varchar(20),
    DRUG_EVENT1 varchar(20),
    JZ_BAD varchar(20),
    JZ_BAD1 varchar(20),
    JZ_DRUG varchar(20),
    JZ_DRUG1 varchar(20),
    IS_HAVE_OTHER varchar(2),
    BIRTH_TIME timestamp,
    DOSAGE_TYPE varchar(50),
    DISCUSS_DEPT varchar(100),
    DISCUSS_DATE timestamp,
    DISCUSS_HOST varchar(50),
    DISCUSS_TAKER varchar(50),
    DISCUSS_PARTICIPANTS varchar(4000),
    DISCUSS_EVENT_COURSE varchar(4000),
    DISCUSS_SCIENTIFIC_COMMITTEE varchar(4000),
    DISCUSS_DEPT_OPINIONS varchar(4000),
    DISCUSS_MEASURES varchar(4000)
);
COMMENT ON COLUMN DRUG_BAD_ACTION.CARD_ID IS '报告卡编号_1';
COMMENT ON COLUMN DRUG_BAD_ACTION.PAT_NAME IS '患者姓名_2';
COMMENT ON COLUMN DRUG_BAD_ACTION.SEX_NAME IS '性别_3';
COMMENT ON COLUMN DRUG_BAD_ACTION.PAT_AGE IS '年龄_4';
COMMENT ON COLUMN DRUG_BAD_ACTION.PAT_IN_HOS_CODE IS '住院号_5';
COMMENT ON COLUMN DRUG_BAD_ACTION.DEPT_NAME IS '上报科室_6';
COMMENT ON COLUMN DRUG_BAD_ACTION.REPORTER_NAME IS '上报人_7';
COMMENT ON COLUMN DRUG_BAD_ACTION.REPORT_DATE IS '上报日期_8';
COMMENT ON COLUMN DRUG_BAD_ACTION.DRUG_BAD_ACTION_NAME IS '不良反应名称_9';
COMMENT ON COLUMN DRUG_BAD_ACTION.DRUG_BAD_ACTION_TIME IS '不良反应发生时间_10';
COMMENT ON COLUMN DRUG_BAD_ACTION.DRUG_BAD_ACTION_RESULT IS '不良反应结果_11';
COMMENT ON COLUMN DRUG_BAD_ACTION.SERIOUS_ADVERSE_REACTE IS '严重药品不良反应_12';
COMMENT ON COLUMN DRUG_BAD_ACTION.REPORT_TYPE IS '报告类型_13';
COMMENT ON COLUMN DRUG_BAD_ACTION.EXAMINE_VERIFY_RESULT IS '卡片状态_14';
-- 药物不良反应报告卡修改历史：每次保存、修改写一份（列同 DRUG_BAD_ACTION）
CREATE SEQUENCE SEQ_DRUG_BAD_ACTION_HISTORY;
CREATE TABLE DRUG_BAD_ACTION_HISTORY (
    HISTORY_ID  numeric DEFAULT nextval('SEQ_DRUG_BAD_ACTION_HISTORY') PRIMARY KEY,
    LIKE DRUG_BAD_ACTION
);
ALTER TABLE DRUG_BAD_ACTION_HISTORY DROP COLUMN CARD_NO;
-- 药物不良反应报告卡的怀疑药品、并用药品（USED_DRUG_TYPE），按 CARD_ID 属于一张卡片
CREATE SEQUENCE SEQ_DRUG_BAD_ACTION_USED_DRUG;
CREATE TABLE DRUG_BAD_ACTION_USED_DRUG (
    ID                     numeric DEFAULT nextval('SEQ_DRUG_BAD_ACTION_USED_DRUG') PRIMARY KEY,
    CARD_ID                varchar(30),
    USED_DRUG_TYPE         varchar(20),
    VALIDATE_ID            varchar(100),
    TRADE_NAME             varchar(200),
    GENERIC_NAME           varchar(200),
    MANUFACTURER           varchar(200),
    PRODUCT_BATCH_ID       varchar(100),
    USAGE_AND_MEASUREMENT  varchar(200),
    COUNTRY_DRUG           varchar(20),
    DRUG_START_DATE        timestamp,
    DRUG_END_DATE          timestamp,
    USE_DRUG_REASON        varchar(400),
    DOSAGE_TYPE varchar(50),
    DOSAGE_FORM varchar(100),
    ADMINISTRATION_ROUTE varchar(100),
    UNIT varchar(50),
    DAY varchar(20),
    SECOND varchar(20)
);
CREATE INDEX DRUG_BAD_ACTION_USED_DRUG_CARD_ID ON DRUG_BAD_ACTION_USED_DRUG (CARD_ID);
-- 药品不良反应名称字典
CREATE TABLE DRUG_BAD_ACTION_NAME_DICT (
    ACTION_ID    numeric DEFAULT nextval('SEQ_DICT') PRIMARY KEY,
    INPUT_CODE   varchar(50),
    ACTION_NAME  varchar(200),
    FLAG_INVALID numeric(1) DEFAULT 0
);
-- 查询列表配置：CARD_TYPE 卡片类型，COLUMN_NAME 选用的列（逗号分隔）
CREATE TABLE SEARCH_DICT (
    CARD_TYPE    varchar(20) PRIMARY KEY,
    COLUMN_NAME  varchar(4000)
);

-- 可疑医疗器械不良事件报告卡：卡号 CARD_ID（CARD_NO 为同值的生成列），状态列 EXAMINE_VERIFY_RESULT，CANCEL_DATA 1为已作废；
-- PAGE_TYPE 1可疑医疗器械 2（新版页面的）其他器械
CREATE TABLE SUS_MED_INS_BAD_EVT (
    CARD_ID                       varchar(30) PRIMARY KEY,
    CARD_NO                       varchar(30) GENERATED ALWAYS AS (CARD_ID) STORED,
    EXAMINE_VERIFY_RESULT         numeric,
    CANCEL_DATA                   numeric(1) DEFAULT 0,
    PAGE_TYPE                     numeric,
    HOSPITAL_ID                   varchar(20),
    INOROUT_PAT                   varchar(20),
    REPORT_SOURCE                 varchar(50),
    HOSPITAL_NAME                 varchar(200),
    CONTACT_ADDRESS               varchar(200),
    POST_CODE                     varchar(20),
    CONTACT_PHONE                 varchar(50),
    PAT_IN_HOS_CODE               varchar(50),
    PAT_NAME                      varchar(50),
    SEX_NAME                      varchar(10),
    PAT_AGE                       varchar(20),
    BIRTH_DATE                    timestamp,
    PAT_TEL                       varchar(50),
    HEAD_NAME                     varchar(50),
    CARD_CODE                     varchar(50),
    HISTORY_DISEASE               varchar(400),
    SPECIAL_PATIENT               varchar(20),
    SPECIAL_PATIENT_TYPE          varchar(200),
    OTHER_SPECIAL_PATIENT         varchar(200),
    EXPECTED_TO_TREAT_DISEASE     varchar(400),
    EXPECTED_TO_DISEASE           varchar(400),
    EVENT_GRATE                   numeric,
    EVENT_GRATE_CHILD             numeric,
    EVENT_GRATE_CHILD_NODES       numeric,
    PRODUCT_STATE                 varchar(50),
    EVENT_MAIN_PERFORMANCE        varchar(4000),
    EVENT_MAIN_HURT               varchar(4000),
    EVENT_HAPPEN_DATE             timestamp,
    FIND_OR_LEARN_DATE            timestamp,
    HAPPEN_ADDR                   varchar(200),
    MEDICAL_APPARATUS_USE_PLACE   varchar(50),
    OTHER_USE_PLACE               varchar(200),
    ACCIDENT_CONSEQUENSE          varchar(50),
    DEATH_DATE                    timestamp,
    EVENT_STATEMENT               varchar(4000),
    USE_DATE                      timestamp,
    PLACE_NAME                    varchar(200),
    USE_PROCESS                   varchar(4000),
    PRODUCT_NAME                  varchar(200),
    OTHER_PRODUCT_NAME            varchar(200),
    GOODS_NAME                    varchar(200),
    REGISTER_NO                   varchar(100),
    MANUFACTURE_NAME              varchar(200),
    MANUFACTURE_ADDRESS           varchar(200),
    MANUFACTURE_CONTACT_PHONE     varchar(50),
    TYPE_SPECIFICATE              varchar(200),
    SPECIFICATE                   varchar(200),
    PRODUCT_ID                    varchar(100),
    PRODUCT_CODE                  varchar(100),
    UDI                           varchar(100),
    LICENSE_NAME                  varchar(200),
    OPERATOR                      varchar(50),
    OTHER_OPERATOR                varchar(200),
    VALID_DATE                    timestamp,
    PRODUCT_DATE                  timestamp,
    DISABLED_DATE                 timestamp,
    IMPLANT_DATE                  timestamp,
    EVENT_PRELI_ROOT_CAUSE_ANALY  varchar(4000),
    EVENT_HANDING_SITUATION       varchar(4000),
    INCIDENT_REPORT_STATUS        varchar(50),
    EVENT_CAUSE                   varchar(400),
    RELEVANSE_EVALUATION_A        varchar(20),
    RELEVANSE_EVALUATION_B        varchar(20),
    RELEVANSE_EVALUATION_C        varchar(20),
    RELEVANSE_EVALUATION_D        varchar(20),
    PROVINCE_REPORT_IDEAS         varchar(4000),
    COUNTRY_REPORT_IDEAS          varchar(4000),
    SERIOUS_ADVERSE_REACTE        varchar(200),
    REPORT_TYPE                   varchar(20),
    REPORT_DATE                   timestamp,
    REPORTER_LEVEL                varchar(50),
    REPORTER_AUTOGRAPH            varchar(50),
    REPORTER                      varchar(50),
    REPORTER_USER_ID              varchar(20),
    REPORT_DEPT_NAME              varchar(100),
    REPORT_DEPT_ID                varchar(20),
    REPORT_POSITION               numeric,
    REPORT_POSITION_OTHER         varchar(200),
    BAN_CI                        varchar(50),
    ISQUALIFIED                   numeric,
    AGE_TYPE varchar(20),
    COMBINED_MEDICATION varchar(4000),
    CONTACTS varchar(50),
    CONTACT_NUM varchar(50),
    DISCUSS_DEPT varchar(100),
    DISCUSS_DATE timestamp,
    DISCUSS_HOST varchar(50),
    DISCUSS_TAKER varchar(50),
    DISCUSS_PARTICIPANTS varchar(4000),
    DISCUSS_EVENT_COURSE varchar(4000),
    DISCUSS_SCIENTIFIC_COMMITTEE varchar(4000),
    DISCUSS_DEPT_OPINIONS varchar(4000),
    DISCUSS_MEASURES varchar(4000)
);

-- 投诉不良事件报告卡：卡号 CARD_NO，状态列 REPORT_CARD_STATE，CANCEL_DATA 1为已作废；流水号 CARD_ID 以文本存放（查询条件按文本匹配、与流程记录的卡号比较）
CREATE SEQUENCE SEQ_COMPLAINT_EVENT;
CREATE TABLE COMPLAINT_EVENT (
    CARD_ID                 varchar(20) PRIMARY KEY,
    CARD_NO                 varchar(30) UNIQUE,
    CREAT_DATE              timestamp,
    REPORT_CARD_STATE       numeric,
    CANCEL_DATA             numeric(1) DEFAULT 0,
    HOSPITAL_ID             varchar(20),
    INOROUT_PAT             varchar(20),
    PAT_IN_HOS_ID           varchar(50),
    PAT_NAME                varchar(50),
    PAT_SEXNAME             varchar(10),
    PAT_AGE                 varchar(20),
    PAT_IDCARD              varchar(30),
    PAT_PHONE               varchar(50),
    PAT_BED_CODE            varchar(20),
    PAT_DEPT_NAME           varchar(100),
    PAT_DEPT_ID             varchar(20),
    PROFESSION              varchar(50),
    DIAGNOSE_NAME           varchar(400),
    EVENT_DATE              timestamp,
    EVENT_DATETYPE          varchar(20),
    EVENT_PLACE_CHILD       varchar(200),
    EVENT_PLACE_OTHER       varchar(200),
    EVENT_PASS              varchar(4000),
    EVENT_LEVEL             varchar(20),
    EVENT_TYPE              varchar(200),
    EVENT_TYPE_OTHER        varchar(200),
    BAD_CONSEQUENCE         varchar(50),
    HAS_BAD_CONSEQUENCE     varchar(4000),
    ISQUALIFIED             varchar(20),
    REMEDY_METHOD           varchar(4000),
    IN_PEOPLE               varchar(200),
    ELEVANT_FACTOR          varchar(400),
    REPORT_DATE             timestamp,
    REPORT_DEPT_NAME        varchar(100),
    REPORT_DEPT_ID          varchar(20),
    REPORT_POSITION         numeric,
    REPORT_POSITION_OTHER   varchar(200),
    REPORT_TITLE_PARENT_ID  numeric,
    REPORT_TITLE_CHILD      varchar(50),
    REPORT_TITLE_OTHER      varchar(200),
    REPORT_USER_SYS_ID      varchar(20),
    REPORTER                varchar(50)
);

-- 门诊不良事件报告卡：卡号 CARD_NO，状态列 REPORT_CARD_STATE，CANCEL_DATA 1为已作废；流水号 CARD_ID 以文本存放（同投诉卡）
CREATE SEQUENCE SEQ_OUT_PATIENT_BADEVENT;
CREATE TABLE OUT_PATIENT_BADEVENT (
    CARD_ID                  varchar(20) PRIMARY KEY,
    CARD_NO                  varchar(30) UNIQUE,
    CREAT_DATE               timestamp,
    REPORT_CARD_STATE        numeric,
    CANCEL_DATA              numeric(1) DEFAULT 0,
    HOSPITAL_ID              varchar(20),
    PAT_IN_HOS_ID            varchar(50),
    PAT_NAME                 varchar(50),
    PAT_SEXNAME              varchar(10),
    PAT_AGE                  varchar(20),
    PAT_PHONE                varchar(50),
    PAT_BED_CODE             varchar(20),
    PAT_DEPT_NAME            varchar(100),
    PAT_DEPT_ID              varchar(20),
    PROFESSION               varchar(50),
    DIAGNOSE_NAME            varchar(400),
    EVENT_DATE               timestamp,
    EVENT_DATETYPE           varchar(20),
    EVENT_PLACE_CHILD        varchar(200),
    EVENT_PLACE_OTHER        varchar(200),
    EVENT_PASS               varchar(4000),
    EVENT_GRATE              numeric,
    EVENT_GRATE_CHILD        numeric,
    EVENT_GRATE_CHILD_NODES  numeric,
    EVENT_TYPE               varchar(200),
    EVENT_TYPE_OTHER         varchar(200),
    BAD_CONSEQUENCE          varchar(50),
    HAS_BAD_CONSEQUENCE      varchar(4000),
    ISQUALIFIED              varchar(20),
    REMEDY_METHOD            varchar(4000),
    IN_PEOPLE                varchar(200),
    ELEVANT_FACTOR           varchar(400),
    REPORT_DATE              timestamp,
    REPORT_DEPT_NAME         varchar(100),
    REPORT_DEPT_ID           varchar(20),
    REPORT_POSITION          numeric,
    REPORT_POSITION_OTHER    varchar(200),
    REPORT_TITLE_PARENT_ID   numeric,
    REPORT_TITLE_CHILD       varchar(50),
    REPORT_TITLE_OTHER       varchar(200),
    REPORT_USER_SYS_ID       varchar(20),
    REPORTER                 varchar(50)
);

-- 输血反应（TF）、化妆品不良反应（CM）、医院感染（HI）报告卡

-- 输血（不良）反应报告卡：卡号 CARD_NO，状态列 REPORT_CARD_STATE，CANCEL_DATA 1为已作废；REPORT_POSITION 上报人职务
CREATE SEQUENCE SEQ_ADVERSE_TRANSFUSION_REACTER;
CREATE TABLE ADVERSE_TRANSFUSION_REACTER (
    CARD_ID                       numeric PRIMARY KEY,
    CARD_NO                       varchar(30) UNIQUE,
    CREAT_DATE                    timestamp,
    REPORT_CARD_STATE             numeric,
    CANCEL_DATA                   numeric(1) DEFAULT 0,
    HOSPITAL_ID                   varchar(20),
    INOROUT_PAT                   varchar(20),
    SPECIAL_PATIENT               varchar(20),
    SPECIAL_PATIENT_TYPE          varchar(200),
    OTHER_SPECIAL_PATIENT         varchar(200),
    PAT_DEPT_NAME                 varchar(100),
    PAT_DEPT_ID                   varchar(20),
    PAT_SEXNAME                   varchar(10),
    PAT_AGE                       varchar(20),
    PAT_NAME                      varchar(50),
    PAT_NATION                    varchar(50),
    PAT_IN_HOS_ID                 varchar(50),
    PAT_BED_CODE                  varchar(20),
    PAT_MARRY                     varchar(20),
    PAT_PREGNANCY                 varchar(20),
    PAT_PRODUCE                   varchar(20),
    BLOOD_TYPE_ABO                varchar(20),
    BLOOD_TYPE_RHD                varchar(20),
    IRREGULAR_ANTIBODY_SIEVE      varchar(50),
    CLINICAL_DIAGNOSE             varchar(400),
    FORMERLY_TRANSFUSION          varchar(50),
    TRANSFUSION_FREQUENCY         varchar(50),
    TRANSFUSION_BTIME             timestamp,
    TRANSFUSION_ETIME             timestamp,
    BLOOD_INFO                    varchar(400),
    TRANSFUSION_REACTER_CONTENT   varchar(400),
    TRANSFUSION_REACTER_REST      varchar(400),
    REACTER_TIME                  timestamp,
    REACTER_SYMPTOM               varchar(4000),
    REACTER_CURE_MEASURE          varchar(4000),
    T_BTRANSFUSION                varchar(20),
    T_ETRANSFUSION                varchar(20),
    EVENT_GRATE                   numeric,
    EVENT_GRATE_CHILD             numeric,
    EVENT_GRATE_CHILD_NODES       numeric,
    REST                          varchar(400),
    CLINICAL_REPORT_TIME          timestamp,
    CLINICAL_REPORTER             varchar(50),
    CLINICAL_REPORT_USER_SYS_ID   varchar(20),
    CLINICAL_REPORT_DEPT_ID       varchar(20),
    CLINICAL_REPORT_DEPT_NAME     varchar(100),
    BLOOD_TYPE_ABO_OFFER          varchar(20),
    BLOOD_TYPE_ABO_ACCEPT         varchar(20),
    BLOOD_TYPE_RHD_OFFER          varchar(20),
    BLOOD_TYPE_RHD_ACCEPT         varchar(20),
    IRREGULAR_ANTIBODY_OFFER      varchar(50),
    IRREGULAR_ANTIBODY_ACCEPT     varchar(50),
    MATCH_BLOOD_WAY               varchar(100),
    MATCH_BLOOD_RESULT            varchar(100),
    EYE_WATCH_RESULT              varchar(100),
    OTHER_EYE_WATCH_RESULT        varchar(400),
    OTHER_OPTIONS                 varchar(4000),
    DAGT_OFFER                    varchar(20),
    DAGT_ACCEPT                   varchar(20),
    TRANSFUSION_OPTIONS           varchar(4000),
    RE_RESULT                     varchar(4000),
    ZK_OPTIONS                    varchar(4000),
    CHECK_EXPERIMENT_RECORD       varchar(4000),
    CHECK_BLOOD_TYPE              varchar(4000),
    HEAD_DEPT_CHECK               varchar(4000),
    TRANSFUSION_DEPT_REPORT_TIME  timestamp,
    TRANSFUSION_DEPT_REPORTER     varchar(50),
    TRANSFUSION_USER_SYS_ID       varchar(20),
    BLOOD_STATION_OPTIONS         varchar(4000),
    BLOOD_STATION_REPORT_TIME     timestamp,
    BLOOD_STATION_REPORTER        varchar(50),
    BLOOD_STATION_USER_SYS_ID     varchar(20),
    BLOOD_STATION_LY              varchar(4000),
    REPORT_POSITION               numeric,
    REPORT_POSITION_OTHER         varchar(100),
    BAN_CI                        varchar(50),
    ISQUALIFIED                   numeric(1),
    DISCUSS_DEPT                  varchar(100),
    DISCUSS_DATE                  timestamp,
    DISCUSS_HOST                  varchar(50),
    DISCUSS_TAKER                 varchar(50),
    DISCUSS_PARTICIPANTS          varchar(400),
    DISCUSS_EVENT_COURSE          varchar(4000),
    DISCUSS_SCIENTIFIC_COMMITTEE  varchar(4000),
    DISCUSS_DEPT_OPINIONS         varchar(4000),
    DISCUSS_MEASURES              varchar(4000)
);
-- 输血反应卡所输血液制品名称（统计明细按血液制品查卡）
CREATE TABLE TRANSFUSION_NAME_CONTENT (CARD_NO varchar(30), BLOOD_NAME varchar(100));

-- 化妆品不良反应报告卡：卡号 CARD_NO，状态列 REPORT_CARD_STATE，CANCEL_DATA 1为已作废；
-- REPORT_POSITION、EVENT_GRATE、EVENT_GRATE_CHILD 为统计明细条件所用的列，本卡表单不填
CREATE SEQUENCE SEQ_COSMETICS_BAD_RESPONSE;
CREATE TABLE COSMETICS_BAD_RESPONSE (
    AUTO_ID                 numeric PRIMARY KEY,
    CARD_NO                 varchar(30) UNIQUE,
    REPORT_CARD_STATE       numeric,
    CANCEL_DATA             numeric(1) DEFAULT 0,
    HOSPITAL_ID             varchar(20),
    REPORT_DATE             timestamp,
    REPORT_DEPT_NAME        varchar(100),
    REPORT_DEPT_ID          varchar(20),
    REPORT_USER_SYS_ID      varchar(20),
    REPORTER                varchar(50),
    ISQUALIFIED             numeric(1),
    REPORT_TYPE             varchar(20),
    REPORT_SERIOUS          varchar(20),
    REPORT_SOURCE           varchar(50),
    REPORT_SOURCE_OT        varchar(200),
    PAT_NAME                varchar(50),
    PAT_SEX                 varchar(10),
    PAT_AGE                 varchar(20),
    PAT_NATION              varchar(50),
    PAT_TEL                 varchar(50),
    PAT_ADDR                varchar(200),
    INOROUT_PAT             varchar(20),
    PAT_IN_HOS_ID           varchar(50),
    PTS_ACR_COS             varchar(20),
    PTS_ACR_COS_DIY         varchar(200),
    PTS_ACR_DRUG            varchar(20),
    PTS_ACR_DRUG_DIY        varchar(200),
    PTS_ACR_FOOD            varchar(20),
    PTS_ACR_FOOD_DIY        varchar(200),
    PTS_ACR_ELSE            varchar(20),
    PTS_ACR_ELSE_DIY        varchar(200),
    DATE_USE                timestamp,
    DATE_HAPPEN             timestamp,
    DATE_END                timestamp,
    ADR_PROC1               varchar(20),
    ADR_PROC1_TN            varchar(200),
    ADR_PROC1_TU            varchar(200),
    ADR_PROC_TWO_2          varchar(20),
    ADR_PROC_TWO_2_DIY      varchar(200),
    ADR_PROC_TWO_3          varchar(20),
    ADR_PROC_TWO_3_DIY      varchar(200),
    ADR_PROC_TWO_4          varchar(20),
    ADR_PROC_TWO_4_DIY      varchar(200),
    ADR_PROC_TWO_5          varchar(20),
    ADR_PROC_TWO_5_DIY      varchar(200),
    ADD_REMARKS             varchar(4000),
    ADR_INITDECIDE          varchar(50),
    ADR_INITDECIDE_DIY      varchar(200),
    ADR_RESULT              varchar(50),
    ADR_RESULT_DIY1         varchar(200),
    ADR_RESULT_DIY2         varchar(200),
    ADR_ADICHECK            varchar(20),
    ADR_ADICHECK_HASNAME    varchar(200),
    ADR_ADICHECK_HASRESULT  varchar(400),
    COS_PATCHTEST           varchar(20),
    COS_EE                  varchar(20),
    COS_EEPOS               varchar(200),
    EVALUATE_1              varchar(20),
    EVALUATE_2              varchar(20),
    EVALUATE_3              varchar(20),
    EVALUATE_4              varchar(20),
    EVALUATE_5              varchar(20),
    EVALUATE                varchar(50),
    EVALUATE_BC             varchar(4000),
    REPORT_TEL              varchar(50),
    REPORT_JOB              varchar(50),
    REPORT_JOB_DIY          varchar(100),
    REPORT_UNIT             varchar(200),
    REMARKS                 varchar(4000),
    REPORT_POSITION         numeric,
    EVENT_GRATE             numeric,
    EVENT_GRATE_CHILD       numeric
);
-- 不良事件查询分析的结果列：列注释为“显示名_顺序”
COMMENT ON COLUMN COSMETICS_BAD_RESPONSE.CARD_NO IS '报告编号_1';
COMMENT ON COLUMN COSMETICS_BAD_RESPONSE.REPORT_DATE IS '报告日期_2';
COMMENT ON COLUMN COSMETICS_BAD_RESPONSE.REPORT_DEPT_NAME IS '报告科室_3';
COMMENT ON COLUMN COSMETICS_BAD_RESPONSE.REPORTER IS '报告人_4';
COMMENT ON COLUMN COSMETICS_BAD_RESPONSE.REPORT_TYPE IS '报告类型_5';
COMMENT ON COLUMN COSMETICS_BAD_RESPONSE.REPORT_SERIOUS IS '严重程度_6';
COMMENT ON COLUMN COSMETICS_BAD_RESPONSE.PAT_NAME IS '患者姓名_7';
COMMENT ON COLUMN COSMETICS_BAD_RESPONSE.PAT_SEX IS '性别_8';
COMMENT ON COLUMN COSMETICS_BAD_RESPONSE.PAT_AGE IS '年龄_9';
COMMENT ON COLUMN COSMETICS_BAD_RESPONSE.DATE_HAPPEN IS '反应发生时间_10';
COMMENT ON COLUMN COSMETICS_BAD_RESPONSE.ADR_INITDECIDE IS '初步判定_11';
COMMENT ON COLUMN COSMETICS_BAD_RESPONSE.ADR_RESULT IS '结果_12';
COMMENT ON COLUMN COSMETICS_BAD_RESPONSE.EVALUATE IS '评价_13';
-- 化妆品不良反应报告卡所用化妆品：COSE_CARD_NO 为报告卡 CARD_NO
CREATE SEQUENCE SEQ_COSMETICS_BAD_CHILD;
CREATE TABLE COSMETICS_BAD_CHILD (
    CHILD_ID        numeric DEFAULT nextval('SEQ_COSMETICS_BAD_CHILD') PRIMARY KEY,
    COSE_CARD_NO    varchar(30),
    HY_OR_BY        varchar(20),
    APPROVAL_NO     varchar(100),
    COSE_NAME       varchar(200),
    TRADEMARK_NAME  varchar(200),
    COMMON_NAME     varchar(200),
    ATTR_NAME       varchar(200),
    PRODUCT_NO      varchar(100),
    CATEGORY        varchar(100),
    FACTORY         varchar(200),
    PRODUCT_SOURCE  varchar(100),
    BUY_ADRR        varchar(200),
    IS_SPOTTED      varchar(20),
    IS_POSITIVE1    varchar(20),
    IS_POSITIVE2    varchar(20),
    POSITIVE1       varchar(200),
    POSITIVE2       varchar(200),
    SPOTTED_TEST    varchar(200),
    COSE_LIABLE     numeric
);

-- 医院感染报告卡：卡号 INFECT_NO（CARD_NO 随之生成），状态列 CARD_TYPE（上报即为2 提交），CANCEL_DATA 1为已作废，CREATE_TIME 生成时间
CREATE SEQUENCE SEQ_HOSPITAL_INFECTION_MODEL;
CREATE TABLE HOSPITAL_INFECTION_MODEL (
    AUTO_ID                     numeric PRIMARY KEY,
    INFECT_NO                   varchar(30) UNIQUE,
    CARD_NO                     varchar(30) GENERATED ALWAYS AS (INFECT_NO) STORED,
    CARD_TYPE                   numeric DEFAULT 2,
    CANCEL_DATA                 numeric(1) DEFAULT 0,
    CREATE_TIME                 timestamp DEFAULT now(),
    HOSPITAL_ID                 varchar(20),
    PAT_NAME                    varchar(50),
    PAT_IN_HOS_TIME             timestamp,
    PAT_IN_HOS_CODE             varchar(50),
    PAT_OUT_HOS_TIME            timestamp,
    SEX_NAME                    varchar(10),
    PAT_IN_HOS_DAYS             varchar(20),
    PAT_AGE                     varchar(20),
    DIAGNOSE_NAME               varchar(400),
    HOSPITAL_EXPENSES           varchar(50),
    SPECIAL_PATIENT             varchar(20),
    SPECIAL_PATIENT_TYPE        varchar(200),
    OTHER_SPECIAL_PATIENT       varchar(200),
    INFECT_DATE                 timestamp,
    INFECT_DEPT                 varchar(100),
    PROGNOSIS                   varchar(200),
    INFECT_AREA_TIME            varchar(4000),
    INFECT_DISEASE_PROGNOSIS    varchar(400),
    URINARY_CATHE               varchar(20),
    ARTERIOVENOUS_INTUBATE      varchar(20),
    BREATH_MACHINE              varchar(20),
    IMMUNO_SUPPRE_SU            varchar(20),
    CHEMOTHERAPY_RADIOTHER      varchar(20),
    OPERATOR_NAME               varchar(200),
    ACT_OPERATOR                varchar(50),
    DATE_OF_SURGERY             timestamp,
    OPERATOR_TIME               varchar(50),
    ANAESTHESIA_TYPE            varchar(50),
    AOUNDS_TYPE                 varchar(50),
    EMERGENCY_OPERATOR          varchar(20),
    ETIOLOG_EXAMINATE           varchar(20),
    SEND_TIME                   timestamp,
    SAMPLE_NAME                 varchar(200),
    CHECK_METHOD                varchar(200),
    DRUG_SENSITE_TEST           varchar(20),
    DRUG_SENSITE_TEST_SPECIFIC  varchar(4000),
    REPORT_DATA                 timestamp,
    REPORT_NAME                 varchar(50),
    USER_SYS_ID                 varchar(20),
    DEPT_ID                     varchar(20),
    DEPT_NAME                   varchar(100),
    EVENT_GRATE                 numeric,
    EVENT_GRATE_CHILD           numeric,
    EVENT_GRATE_CHILD_NODES     numeric,
    BAN_CI                      varchar(50),
    BLMS                        varchar(4000),
    BLYYFX                      varchar(4000),
    GJCS                        varchar(4000),
    HEADNAME                    varchar(50),
    YGOPTION                    varchar(4000),
    OPTIONTIME                  timestamp,
    OPTIONTIMEO                 timestamp,
    OPTIONN                     varchar(4000),
    OPTIONO                     varchar(4000),
    OPTIONERNAME                varchar(50),
    OPTIONERNAMEO               varchar(50)
);
-- 医院感染报告卡的感染部位及感染时间：CARD_NO 为报告卡 INFECT_NO
CREATE SEQUENCE SEQ_HOS_INFECT_AREA_DATE;
CREATE TABLE HOS_INFECT_AREA_DATE (
    AREA_DATE_ID     numeric DEFAULT nextval('SEQ_HOS_INFECT_AREA_DATE') PRIMARY KEY,
    CARD_NO          varchar(30),
    HOS_INFECT_AREA  varchar(200),
    HOS_INFECT_DATE  timestamp,
    ORDER_INDEX      numeric
);
-- 医院感染字典：病原菌、抗菌药物、感染部位
CREATE TABLE CAUSATIVE_AGENT_DICT (CAUSATIVE_AGENT_ID numeric DEFAULT nextval('SEQ_DICT') PRIMARY KEY, CAUSATIVE_AGENT_NAME varchar(200), INPUT_CODE varchar(50), ORDER_NO numeric, FLAG_INVALID numeric(1) DEFAULT 0);
CREATE TABLE ANTIBIOTIC_DICT (ANTIBIOTIC_ID numeric DEFAULT nextval('SEQ_DICT') PRIMARY KEY, ANTIBIOTIC_NAME varchar(200), INPUT_CODE varchar(50), ORDER_NO numeric, FLAG_INVALID numeric(1) DEFAULT 0);
CREATE TABLE INFECT_AREA_DICT (INFECT_AREA_ID numeric DEFAULT nextval('SEQ_DICT') PRIMARY KEY, INFECT_AREA_NAME varchar(200), INPUT_CODE varchar(50), ORDER_NO numeric, FLAG_INVALID numeric(1) DEFAULT 0);

-- 跌倒、坠床不良事件报告卡（新版，五院版同表）：卡号 FEN+日期+序号，REPORT_CARD_STATE 卡片状态，CANCEL_DATA 作废标志（0有效 1作废）
CREATE SEQUENCE SEQ_FALL_EVENT_NEW;
CREATE TABLE FALL_EVENT_NEW (
    AUTO_ID             numeric PRIMARY KEY,
    CARD_NO             varchar(50) UNIQUE,
    REPORT_CARD_STATE   numeric,
    CANCEL_DATA         numeric(1) DEFAULT 0,
    PAT_IN_HOS_CODE     varchar(400),
    PAT_NAME            varchar(400),
    PAT_SEX             varchar(400),
    PAT_AGE             varchar(400),
    PAT_PHONE           varchar(400),
    DIAGNOSE_NAME       varchar(4000),
    PAT_DEPT_NAME       varchar(400),
    PAT_IN_TIME         timestamp,
    JOB_NAME            varchar(400),
    EDUCATION_DEGREE    varchar(400),
    HAPPEN_TIME         varchar(400),
    DIMIAN              varchar(400),
    LIGHT               varchar(400),
    BOUND               varchar(400),
    HEALTH_EDUCATION    varchar(400),
    FALL_PLACE          varchar(400),
    MEDICAL_FALL_PLACE  varchar(400),
    OT_FALL_PLACE       varchar(4000),
    ACTIVITY            varchar(400),
    OT_ACTIVITY         varchar(4000),
    WEAKNESS            varchar(400),
    ACTIVITY_ABILITY    varchar(400),
    SELF_CARE           varchar(400),
    SEE_OBSTACLE        varchar(400),
    SLEEP_OBSTACLE      varchar(400),
    SENSE_OBSTACLE      varchar(400),
    ACTIVITY_OBSTACLE   varchar(400),
    HAVE_CATHETER       varchar(400),
    RISK_ASSESSMENT     varchar(400),
    EXCRETION_CHANGE    varchar(400),
    USE_DRUGS1          varchar(400),
    USE_DRUGS2          varchar(400),
    IS_OPERATION        varchar(400),
    PAIN                varchar(400),
    IS_DIZZY            varchar(400),
    IS_FALL             varchar(400),
    UNSTEADY_GAIT       varchar(400),
    PATHOGLYCEMIA       varchar(400),
    BMI                 varchar(400),
    HHB                 varchar(400),
    ACCOMPANY           varchar(400),
    PAST_HISTORY        varchar(4000),
    EVENT_PROCESS       varchar(4000),
    SCORE               varchar(400),
    FALL_HISTORY        varchar(4000),
    MORE_DIAGNOSIS      varchar(4000),
    WALK_ASSISTANCE     varchar(400),
    VENOUS_TRANSFUSION  varchar(400),
    GAIT                varchar(400),
    COGNITIVE_STATE     varchar(400),
    HYPOTENSOR          varchar(400),
    FALL_REASON         varchar(4000),
    OT_FALL_REASON1     varchar(4000),
    OT_FALL_REASON2     varchar(4000),
    FALL_DEAL           varchar(4000),
    INJURY_DEGREE       varchar(400),
    INJURY_LEVEL        varchar(400),
    BAD_EVENT_RANK      varchar(400),
    ENVIRONMENT_FACTORS varchar(4000),
    EXPLAIN             varchar(4000),
    IS_RISK_ASSESSMENT  varchar(400),
    INTERVAL_TIME       varchar(400),
    PERSON_MORSE        varchar(400),
    CHILD_HUMPTY        varchar(400),
    RISK_DEGREE         varchar(400),
    WORK_NURSE          varchar(400),
    WORKING_LIFE        varchar(400),
    PROFESSION_RANKS    varchar(400),
    EDUCATION           varchar(400),
    NURSE_RANK          varchar(400),
    NURSE_WORK_LIFE     varchar(400),
    WORK_NURSE_RANK     varchar(400),
    WORK_DOCTOR_LIFE    varchar(400),
    IN_DUTY_NURSE       varchar(400),
    PAT_NUM             varchar(400),
    CRITICAL_PAT_NUM    varchar(400),
    NURSER_NUM          varchar(400),
    OPERATION_NUM       varchar(400),
    HEAD_NURSE_OPINION  varchar(4000),
    HEAD_NURSE_TIME     timestamp,
    DEPT_NURSE_OPINION  varchar(4000),
    DEPT_NURSE_TIME     timestamp,
    DDYFZK_OPINION      varchar(4000),
    DDYFZK_TIME         timestamp,
    HL_APPRAISE         varchar(4000),
    ZG_APPRAISE         varchar(4000),
    FALLS_NUMBER        varchar(400),
    STUMBLE             varchar(400),
    CAUSE_TYPE          varchar(400),
    RISK_TOOL           varchar(400),
    GRADE               varchar(400),
    FILL_CONSTRAIN      varchar(400),
    NURSE_NUMBER        varchar(400),
    HOSPITAL_NUMBER     varchar(400),
    REPORT_DATE         timestamp,
    REPORT_DEPT_CODE    varchar(20),
    REPORT_DEPT_NAME    varchar(400),
    REPORT_USER_SYS_ID  varchar(20),
    REPORT_USER_NAME    varchar(400)
);

-- 导管滑脱/非计划性拔管不良事件报告卡：卡号 CS+日期+序号，追踪记录在 NURSE_TRACK_REMARK（按卡号）
CREATE SEQUENCE SEQ_CATHETER_SLIPPAGE;
CREATE TABLE CATHETER_SLIPPAGE (
    AUTO_ID                   numeric PRIMARY KEY,
    CARD_NO                   varchar(50) UNIQUE,
    REPORT_CARD_STATE         numeric,
    CANCEL_DATA               numeric(1) DEFAULT 0,
    PAT_IN_HOS_CODE           varchar(400),
    PAT_NAME                  varchar(400),
    PAT_SEX                   varchar(400),
    PAT_AGE                   varchar(400),
    EDUCATE_LEVEL             varchar(400),
    PAT_PHONE                 varchar(400),
    DIAGNOSE_NAME             varchar(4000),
    PAT_DEPT_NAME             varchar(400),
    PAT_IN_TIME               timestamp,
    SLIP_NAME                 varchar(400),
    CATHETER_OTHERTYPE        varchar(4000),
    CATHETER_SCORE            varchar(400),
    ICATHETER_SCORE           varchar(400),
    OT_ICATHETER_SCORE        varchar(4000),
    ICATHETER_OTHER           varchar(4000),
    IICATHETER_SCORE          varchar(400),
    OT_IICATHETER_SCORE       varchar(4000),
    IICATHETER_OTHER          varchar(4000),
    IIICATHETER_SCORE         varchar(400),
    SENSE_SCORE               varchar(400),
    OTHER_SCORE               varchar(4000),
    TOTAL_SCORE               varchar(400),
    HAPPEN_TIME               varchar(400),
    TUBE_TIME                 timestamp,
    TUBE_COUNT                varchar(400),
    FIXED_METHOD              varchar(400),
    OT_FIXED_METHOD           varchar(4000),
    UNPLANNED_METHOD          varchar(400),
    OT_UNPLANNED_METHOD       varchar(4000),
    RESET_TUBE                varchar(400),
    RESET_TUBE_TIME           timestamp,
    IS_CALM                   varchar(400),
    SCORE_TOOL                varchar(400),
    CALM_SCORE                varchar(400),
    NURSE_NEARBY              varchar(400),
    IS_BOUND                  varchar(400),
    ACTIVITY_STATUS           varchar(400),
    OT_ACTIVITY_STATUS        varchar(4000),
    SELF_CARE_ABILITY         varchar(400),
    IS_OPERATION              varchar(400),
    OPERATION_NAME            varchar(400),
    OPERATION_TIME            timestamp,
    EXTUBATION_REASON         varchar(4000),
    OT_EXTUBATION_REASON      varchar(4000),
    IS_COMPLAIN               varchar(400),
    GCS_SCORE                 varchar(400),
    OPEN_EYES                 varchar(400),
    LANGUAGE                  varchar(400),
    SPORTS                    varchar(400),
    PATIENT_STATUS_OTHER      varchar(4000),
    SYNDROME                  varchar(400),
    OT_SYNDROME               varchar(4000),
    OT_SYNDROME1              varchar(4000),
    UN_PLAN_TREATMENT         varchar(400),
    OTHER_UN_PLAN_TREATMENT   varchar(4000),
    OT_UNPLAN_TREATMENT1      varchar(4000),
    OT_UNPLAN_TREATMENT2      varchar(4000),
    EVENT_PASS                varchar(4000),
    PATIENT_FACTORS           varchar(4000),
    PATIENT_FACTORS_OTHER     varchar(4000),
    HEALTH_FACTORS            varchar(4000),
    HEALTH_FACTORS_OTHER      varchar(4000),
    MANAGE_FACTORS            varchar(4000),
    MANAGE_FACTORS_OTHER      varchar(4000),
    COMMUNICATE_FACTORS       varchar(4000),
    COMMUNICATE_FACTORS_OTHER varchar(4000),
    IMPROVE_MEASURES          varchar(4000),
    DUTY_NURSE                varchar(400),
    WORK_LIFE                 varchar(400),
    PROFESSIONAL_RANKS        varchar(400),
    EDUCATION                 varchar(400),
    RELATE_TRAIN              varchar(400),
    NURSE_RANK                varchar(400),
    NURSE_WORK_LIFE           varchar(400),
    WORK_NURSE_RANK           varchar(400),
    WORK_DOCTOR_LIFE          varchar(400),
    IN_DUTY_NURSE             varchar(400),
    PAT_NUM                   varchar(400),
    GRAVE_PAT_NUM             varchar(400),
    NURSE_NUM                 varchar(400),
    WORKER_NUM                varchar(400),
    HEAD_NURSE_OPINION        varchar(4000),
    HEAD_NURSE_TIME           timestamp,
    DEPT_NURSE_OPINION        varchar(4000),
    DEPT_NURSE_TIME           timestamp,
    CONTROL_OPIONION          varchar(4000),
    CONTROL_TIME              timestamp,
    HL_APPRAISE               varchar(4000),
    ZG_APPRAISE               varchar(4000),
    REPORT_DATE               timestamp,
    REPORT_DEPT_CODE          varchar(20),
    REPORT_DEPT_NAME          varchar(400),
    REPORT_USER_SYS_ID        varchar(20),
    REPORT_USER_NAME          varchar(400)
);

-- 给药错误不良事件报告卡：卡号 DER+日期+序号
CREATE SEQUENCE SEQ_DRUG_ERROR;
CREATE TABLE DRUG_ERROR (
    AUTO_ID              numeric PRIMARY KEY,
    CARD_NO              varchar(50) UNIQUE,
    REPORT_CARD_STATE    numeric,
    CANCEL_DATA          numeric(1) DEFAULT 0,
    PAT_IN_HOS_CODE      varchar(400),
    PAT_NAME             varchar(400),
    PAT_SEX              varchar(400),
    PAT_AGE              varchar(400),
    PAT_PHONE            varchar(400),
    DIAGNOSE_NAME        varchar(4000),
    HAPPEN_TIME          varchar(400),
    DRUGE_RROR_TYPE      varchar(400),
    SENT_TO_PAT          varchar(400),
    IS_USE               varchar(400),
    EVENT_PROCESS        varchar(4000),
    ERROR_RANK           varchar(400),
    INJURY_DEGREE        varchar(400),
    DEATH_REASON         varchar(4000),
    DISABILITY_PART      varchar(400),
    DISABILITY_DEGREE    varchar(400),
    HURT_PART            varchar(400),
    HURT_DEGREE          varchar(400),
    ERROR_REASON         varchar(4000),
    ERROR_PERSON         varchar(400),
    IS_COMPLAINT         varchar(400),
    IMPROVEMENT_MEASURES varchar(4000),
    WORK_NURSE           varchar(400),
    WORKING_LIFE         varchar(400),
    PROFESSION_RANKS     varchar(400),
    EDUCATION            varchar(400),
    IS_TRAIN             varchar(400),
    PAT_NUM              varchar(400),
    CRITICAL_PAT_NUM     varchar(400),
    NURSER_NUM           varchar(400),
    WORK_NUM             varchar(400),
    HEAD_NURSE_OPINION   varchar(4000),
    HEAD_NURSE_TIME      timestamp,
    DEPT_NURSE_OPINION   varchar(4000),
    DEPT_NURSE_TIME      timestamp,
    DRUG_SAFETY_OPINION  varchar(4000),
    DRUG_SAFETY_TIME     timestamp,
    HL_APPRAISE          varchar(4000),
    ZG_APPRAISE          varchar(4000),
    REPORT_DATE          timestamp,
    REPORT_DEPT_CODE     varchar(20),
    REPORT_DEPT_NAME     varchar(400),
    REPORT_USER_SYS_ID   varchar(20),
    REPORT_USER_NAME     varchar(400)
);

-- 非计划再次手术报告卡：卡号 UNP+日期+序号，CANCLE_DATA 1 为作废
CREATE SEQUENCE SEQ_UNPLANNED_REOPERATION_REPORT;
CREATE TABLE UNPLANNED_REOPERATION_REPORT (
    AUTO_ID                      numeric PRIMARY KEY,
    CARD_NO                      varchar(50) UNIQUE,
    CANCLE_DATA                  numeric(1) DEFAULT 0,
    PAT_IN_HOS_CODE              varchar(400),
    PAT_NAME                     varchar(400),
    PAT_DEPT_NAME                varchar(400),
    PAT_IN_TIME                  timestamp,
    PAT_AGE                      varchar(400),
    SEX_NAME                     varchar(400),
    DIAGNOSE_NAME                varchar(4000),
    FIRST_OPERATION_DATE         timestamp,
    REOPERATION_DATE             timestamp,
    FIRST_OPERATION              varchar(4000),
    FIRST_OPERATION_CONDITION    varchar(4000),
    REOPERATION_REASON           varchar(4000),
    REOPERATION                  varchar(4000),
    RECTIFICATION                varchar(4000),
    SUMMARY                      varchar(4000),
    REPORTED_PHYSICIAN           varchar(400),
    DIRECTOR_DEPARTMENT          varchar(400),
    PY_OPERATION_TIME            timestamp,
    PY_FIRST_PERFORMER           varchar(400),
    PY_POSTOPERATIVE_DIAGNOSIS   varchar(4000),
    PY_PATHOLOGIC_DIAGNOSIS      varchar(4000),
    PY_INTRAOPERATIVE_SITUATION  varchar(4000),
    PY_POSTOPERATIVE_SITUATION   varchar(4000),
    PY_REOPERATION_TIME          timestamp,
    PY_AGAIN_PERFORMER           varchar(400),
    PY_PURPOSE_REOPERATION       varchar(4000),
    PY_PREOPERATIVE_PREPARATION  varchar(4000),
    PY_CONDITION_REOPERATION     varchar(4000),
    PY_INTRAOPERATIVE            varchar(4000),
    PY_REMARK                    varchar(4000),
    PY_COMPETENT_PHYSICIAN       varchar(400),
    PY_OFFICES_DIRECTOR          varchar(400),
    PY_MEDICAL_DEPARTMENT        varchar(400),
    PY_MEDICAL_NAME              varchar(400),
    PY_MEDICAL_TIME              timestamp,
    PY_REPORT_TIME               timestamp
);

-- 输血反应报告卡：卡号 TRA+日期+序号，CANCLE_DATA 1 为作废
CREATE SEQUENCE SEQ_TRANSFUSION_REACTION_REPORT;
CREATE TABLE TRANSFUSION_REACTION_REPORT (
    AUTO_ID                     numeric PRIMARY KEY,
    CARD_NO                     varchar(50) UNIQUE,
    CANCLE_DATA                 numeric(1) DEFAULT 0,
    PAT_IN_HOS_CODE             varchar(400),
    PAT_NAME                    varchar(400),
    PAT_DEPT_NAME               varchar(400),
    PAT_SEX                     varchar(400),
    PAT_AGE                     varchar(400),
    BED_NO                      varchar(400),
    DIAGNOSE_NAME               varchar(4000),
    HAPPEN_DATE                 timestamp,
    REPORT_DATE                 timestamp,
    REPORTER                    varchar(400),
    INPUT_LIQUID                varchar(400),
    LIQUID_NAME                 varchar(400),
    LIQUID_FACTOR               varchar(400),
    BLOOD_SOURCE                varchar(400),
    DRUG_NAME                   varchar(400),
    DRUG_FACTOR                 varchar(400),
    INFUSION_FACTOR             varchar(400),
    RELIQUID_VOLUME             varchar(400),
    INFUSION_SYMPTOMS           varchar(4000),
    EVENT_PASS                  varchar(4000),
    SUBMIT_INSPECTION           varchar(400),
    TRANSFUSION_REACTION_CAUSE  varchar(4000),
    OTHER_REACTION_CAUSE        varchar(4000),
    DEPARTMENT_MEASURES         varchar(4000),
    OTHER_DEPARTMENT_MEASURES   varchar(4000),
    FOR_DEPT_ASSESS             varchar(4000),
    RESULTS                     varchar(4000)
);

-- 病人跌倒/坠床评估表（遂宁）：卡号 SNF+日期+序号，CANCEL_DATA 1 为作废，追踪记录在 NURSE_TRACK_REMARK（按卡号）
CREATE SEQUENCE SEQ_FALL_EVENT_RALRINIA;
CREATE TABLE FALL_EVENT_RALRINIA (
    AUTO_ID                 numeric PRIMARY KEY,
    CARD_NO                 varchar(50) UNIQUE,
    CANCEL_DATA             numeric(1) DEFAULT 0,
    DEPT_NAME               varchar(400),
    PAT_IN_HOS_ID           varchar(400),
    PAT_NAME                varchar(400),
    PAT_AGE                 varchar(400),
    DIAGNOSE                varchar(4000),
    BED_NO                  varchar(400),
    NURSING_CLASS           varchar(400),
    NURSE_NAME              varchar(400),
    REPORT_DATE             timestamp,
    FALL_PASS               varchar(4000),
    IS_SCORE                varchar(400),
    T                       varchar(400),
    P                       varchar(400),
    R                       varchar(400),
    BP                      varchar(400),
    SCRIPT                  varchar(4000),
    FALL_INJURY             varchar(400),
    FALL_INJURY_PART        varchar(400),
    FALL_INJURY_AREA        varchar(400),
    FALL_INJURY_PARTS       varchar(400),
    FALL_INJURY_AREAS       varchar(400),
    FALL_INJURY_PARTG       varchar(400),
    FALL_INJURY_AREAG       varchar(400),
    FALL_INJURY_PART_STATE  varchar(400),
    FALL_INJURY_PART_DEATH  varchar(400),
    DEAL_FALL               varchar(400),
    OTHER_DEAL_FALL         varchar(4000),
    DEPT_DEAL_METHOD        varchar(4000),
    FALL_ANALY              varchar(4000)
);

-- 护理投诉单（遂宁）：卡号 NCS+日期+序号，CANCEL_DATA 1 为作废
CREATE SEQUENCE SEQ_COMPLAINT_NURSE_RALRINIA;
CREATE TABLE COMPLAINT_NURSE_RALRINIA (
    AUTO_ID            numeric PRIMARY KEY,
    CARD_NO            varchar(50) UNIQUE,
    CANCEL_DATA        numeric(1) DEFAULT 0,
    DEPT_NAME          varchar(400),
    PAT_NAME           varchar(400),
    PAT_IN_HOS_ID      varchar(400),
    DIAGNOSE           varchar(4000),
    PAT_SEX            varchar(400),
    PAT_AGE            varchar(400),
    PARTYPERSON        varchar(400),
    COMPLAINTPERSON    varchar(400),
    RELATION_PAT       varchar(400),
    COMPLAINT_JOBUNIT  varchar(400),
    TELEPHONE          varchar(400),
    COMPLAINT_CONTENT  varchar(4000),
    RECEPTIONIST       varchar(400),
    COMPLAINT_DATE     timestamp,
    DEPTSITUATION      varchar(4000),
    PRINCIPAL          varchar(400),
    PRINCIPAL_DATE     timestamp,
    DEPTDEAL_OPNION    varchar(4000),
    PRINCIPALH         varchar(400),
    PRINCIPALH_DATE    timestamp,
    HLB_OPNION         varchar(4000),
    PRINCIPALHLB       varchar(400),
    PRINCIPALHB_DATE   timestamp
);

-- 病人意外伤害报告卡：卡号 AIR+日期+序号，CANCLE_DATA 1 为作废
CREATE SEQUENCE SEQ_ACCIDENTAL_INJURY_REPORT;
CREATE TABLE ACCIDENTAL_INJURY_REPORT (
    AUTO_ID             numeric PRIMARY KEY,
    CARD_NO             varchar(50) UNIQUE,
    CANCLE_DATA         numeric(1) DEFAULT 0,
    PAT_IN_HOS_CODE     varchar(400),
    PAT_DEPT_NAME       varchar(400),
    PAT_NAME            varchar(400),
    PAT_SEX_NAME        varchar(400),
    PAT_AGE             varchar(400),
    PAT_BED_CODE        varchar(400),
    JOB                 varchar(400),
    DIAGNOSE_NAME       varchar(4000),
    NURSE_LEVEL         varchar(400),
    REPORT_TIME         timestamp,
    NURSE_SIGNATURE     varchar(400),
    HAPPEN_TIME         timestamp,
    HOSPITAL_TIME       timestamp,
    SURGERY_TIME        timestamp,
    YOU_THOUGH          varchar(400),
    YES_YOU_THOUGH      varchar(400),
    CATEGORY            varchar(400),
    CATEGORY_OTHER      varchar(4000),
    TAKE_PLACE          varchar(400),
    TAKEPLACE_OTHER     varchar(4000),
    WARD_FIELD          varchar(400),
    THE_OUTCOME         varchar(400),
    THEOUTCOME_OTHER    varchar(4000),
    DISPUTES_CONFLICTS  varchar(4000),
    TREATMENT_MEASURES  varchar(4000)
);

-- 护理不良事件（差错）报告卡：卡号 NET+日期+序号，CANCLE_DATA '1' 为作废
CREATE SEQUENCE SEQ_NURSING_ERROR_REPORT;
CREATE TABLE NURSING_ERROR_REPORT (
    AUTO_ID                 numeric PRIMARY KEY,
    CARD_NO                 varchar(50) UNIQUE,
    CANCLE_DATA             varchar(1) DEFAULT '0',
    PAT_IN_HOS_CODE         varchar(400),
    PAT_DEPT_NAME           varchar(400),
    PAT_NAME                varchar(400),
    PAT_SEX_NAME            varchar(400),
    PAT_AGE                 varchar(400),
    DIAGNOSE_NAME           varchar(4000),
    HAPPEN_TIME             timestamp,
    REPORT_TIME             timestamp,
    PARTY_NAME              varchar(400),
    PROFESSIONAL            varchar(400),
    WORK_YEARS              varchar(400),
    DISCOVERER              varchar(400),
    ERROR_TYPE              varchar(400),
    DEPT_MANAGEMENT         varchar(4000),
    PERSONAL_ELEMENT        varchar(4000),
    RECTIFICATION_MEASURES  varchar(4000),
    NATURE_ERRORS           varchar(400),
    NURSING_OPINION         varchar(4000)
);

-- 压力性损伤危险因素评估（认定）表：卡号 PIF+日期+序号，CANCEL_DATA 1 为作废
CREATE SEQUENCE SEQ_PRESSURE_IDENTIFICATION;
CREATE TABLE PRESSURE_IDENTIFICATION (
    CARD_ID                     numeric PRIMARY KEY,
    CARD_NO                     varchar(50) UNIQUE,
    CANCEL_DATA                 numeric(1) DEFAULT 0,
    PAT_IN_HOS_ID               varchar(400),
    PAT_NAME                    varchar(400),
    DEPT_NAME                   varchar(400),
    BED_NO                      varchar(400),
    PAT_SEX                     varchar(400),
    PAT_AGE                     varchar(400),
    PAT_IN_HOS_TIME             timestamp,
    DIAGNOSE                    varchar(4000),
    PLSSURE_ULCERSSOURCE        varchar(400),
    PLSSURE_ULCERSSOURCE_OUT    varchar(400),
    PLSSURE_ULCERSSOURCE_DEPT   varchar(400),
    PLSSURE_ULCERSSOURCE_DEPTS  varchar(400),
    INJURY_AREA                 varchar(400),
    INJURY_PART                 varchar(400),
    STAGES                      varchar(400),
    PAT_ILLNESS                 varchar(400),
    ORDERS                      varchar(400),
    SPECIAL_SITUATION           varchar(4000),
    PAT_NUTRITURE               varchar(400),
    NURSING_RECORD              varchar(4000),
    IS_INJURY                   varchar(400),
    ARRIVE                      varchar(400),
    NURSINGMETHOD               varchar(4000),
    IS_COMPLETE                 varchar(400),
    HIGH_PRESSURE               varchar(400),
    IS_NURSEEVENT               varchar(400),
    OPNION_ANDACESS             varchar(4000),
    AUTHENTICATE                varchar(400),
    REPORT_DATA                 timestamp
);

-- 病人跌倒报告（隆生）：卡号 FLS+日期+序号
CREATE SEQUENCE SEQ_FALL_EVENT_LS;
CREATE TABLE FALL_EVENT_LS (
    AUTO_ID                 numeric PRIMARY KEY,
    CARD_NO                 varchar(50) UNIQUE,
    PAT_INHOS_CODE          varchar(400),
    DEPT_NAME               varchar(400),
    PAT_NAME                varchar(400),
    SEX_NAME                varchar(400),
    PAT_AGE                 varchar(400),
    BED_NO                  varchar(400),
    PAT_INHOS_TIME          timestamp,
    GRADE                   varchar(400),
    IS_HIGH                 varchar(400),
    FALL_EVENTDATE          timestamp,
    FALL_EVENTREASON        varchar(4000),
    OTHER_FALLEVENTREASON   varchar(4000),
    DIAGNOSE                varchar(4000),
    HEALTH_REASON           varchar(4000),
    FALL_EVENT_PART         varchar(400),
    FALL_EVENT_PARTTXT      varchar(4000),
    FALL_EVENTPLACE         varchar(400),
    OTHER_FALL_EVENTPLACE   varchar(4000),
    FALL_EVENT_INJURYDGREE  varchar(400),
    FALL_EVENTFIND          varchar(400),
    OTHER_FIND              varchar(4000),
    DEAL_FALLEVENT          varchar(400),
    OTHER_DEAL_FALLEVENT    varchar(4000),
    NURSE                   varchar(400),
    NURSE_MANAGE            varchar(400),
    REPORT_DATE             timestamp
);

-- 护士针刺伤报告卡：卡号 NSR+日期+序号，CANCEL_DATA 1 为作废
CREATE SEQUENCE SEQ_NURSE_SHARP_REPORT;
CREATE TABLE NURSE_SHARP_REPORT (
    AUTO_ID                   numeric PRIMARY KEY,
    CARD_NO                   varchar(50) UNIQUE,
    CANCEL_DATA               numeric(1) DEFAULT 0,
    HOSPITALIZATION_CATEGORY  varchar(400),
    DISEASE_NAME              varchar(400),
    NONHOSPITALIZATION_NAME   varchar(400),
    PERSONNEL_CATEGORY        varchar(400),
    WORKING_LIFE              varchar(400),
    OCCUR_TIME                timestamp,
    ACUTE_INJURY              varchar(400),
    SHARP_INJURY              varchar(400),
    ACUTE_OPERATION           varchar(400),
    SHARP_DAMAGE              varchar(400),
    SOURCE_TYPE               varchar(400),
    BLOOD_WOUND               varchar(400),
    BLOOD_TYPE                varchar(400),
    TRACKING_TESTING          varchar(400),
    NO_TRACKING_TESTING       varchar(400),
    CONFIRMED_INFECTION       varchar(400),
    INFECTION_TYPE            varchar(400)
);

-- 非计划性拔管报告卡：卡号 UE+日期+序号
CREATE SEQUENCE SEQ_UPLAN_EXTUBATION;
CREATE TABLE UPLAN_EXTUBATION (
    CARD_ID           numeric PRIMARY KEY,
    CARD_NO           varchar(50) UNIQUE,
    CREATE_TIME       timestamp,
    PAGE_TYPE         varchar(400),
    HAPPEN_DEPT_NAME  varchar(400),
    PAT_IN_HOS_ID     varchar(400),
    PAT_IN_HOS_TIME   timestamp,
    PAT_SEX           varchar(400),
    PAT_AGE           varchar(400),
    EXTUBATION_COUNT  varchar(400),
    HAPPEN_DATE       timestamp,
    HAPPEN_TIME       varchar(400),
    HAPPEN_PLACE      varchar(400),
    EXTUBATION_ANALY  varchar(4000),
    IS_REPEAT         varchar(400),
    IS_BOUND          varchar(400),
    PAT_STATUS        varchar(400),
    SPRIT             varchar(400),
    ISQUIET           varchar(400),
    TOOL              varchar(400),
    RASS              varchar(400),
    SAS               varchar(400),
    GRADE             varchar(400),
    WORK_YEAR         varchar(400),
    PEOPLE_COUNT      varchar(400),
    PAT_COUNT         varchar(400)
);

-- 非计划住院事件报告卡：卡号 UHR+日期+序号，CANCLE_DATA '1' 为作废
CREATE SEQUENCE SEQ_UNPLANNED_HOSPITAL_REPORT;
CREATE TABLE UNPLANNED_HOSPITAL_REPORT (
    AUTO_ID                    numeric PRIMARY KEY,
    CARD_NO                    varchar(50) UNIQUE,
    CANCLE_DATA                varchar(1) DEFAULT '0',
    PAT_IN_HOS_CODE            varchar(400),
    PAT_NAME                   varchar(400),
    PAT_DEPT_NAME              varchar(400),
    PAT_IN_TIME                timestamp,
    ADMISSION_TIME             timestamp,
    INITIAL_DISCHARGE_TIME     timestamp,
    REHOSPITALIZATION          varchar(400),
    DIAGNOSE_NAME              varchar(4000),
    FIVE_HOSPITAL              varchar(400),
    THREE_HOSPITAL             varchar(400),
    SUMMARY                    varchar(4000),
    FIRST_OPERATION            varchar(4000),
    FIRST_OPERATION_CONDITION  varchar(4000),
    REPORTED_PHYSICIAN         varchar(400),
    DIRECTOR_DEPARTMENT        varchar(400)
);

-- 护理不良事件的分类明细卡（压力性损伤、沟通、输血反应、手术并发症、意外、标本等）：卡号 NurseEventArr+日期+序号（序号即 AUTO_ID）；
-- 护理不良事件卡片（MEDICAL_ADVERSE_EVENT.NURSE_EVENT_CHILD_CARD_NO）指向本卡
CREATE SEQUENCE SEQ_NURSE_EVENT_ARR;
CREATE TABLE NURSE_EVENT_ARR (
    AUTO_ID              numeric PRIMARY KEY,
    CARD_NO              varchar(50) UNIQUE,
    REPORT_CARD_STATE    numeric,
    CANCEL_DATA          numeric(1) DEFAULT 0,
    REPORT_CARD_TYPE     varchar(400),
    PRESSURE_INJURY_NUM  varchar(400),
    GROUP_TYPE           varchar(400),
    PRESSURE_SOURCE      varchar(400),
    PRESSURE_PLACE       varchar(400),
    PLACE_DESCRIPTION    varchar(4000),
    STRESS_RANK          varchar(400),
    INJURY_AREA          varchar(400),
    INJURY_TYPE          varchar(400),
    SEEPAGE_VOLUME       varchar(400),
    PUSH_SORE            varchar(400),
    COMMUNICATE_TYPE     varchar(400),
    TRANSFUSION_TYPE     varchar(400),
    OPERATION_TYPE       varchar(400),
    ACCIDENT_TYPE        varchar(400),
    OTHER_CLASSES_TYPE   varchar(400),
    SPECIMEN_TYPE        varchar(400)
);

-- 职业暴露（职业接触史）报告卡：卡号 ProfessionContactReport+日期+序号（序号即 CARD_ID）；护理不良事件卡片以 NURSE_EVENT_CHILD_CARD_NO 指向本卡
CREATE SEQUENCE SEQ_PROFESSION_REVEAL_REPORT;
CREATE TABLE PROFESSION_REVEAL_REPORT (
    CARD_ID                 numeric PRIMARY KEY,
    CARD_NO                 varchar(50) UNIQUE,
    REPORT_CARD_STATE       numeric,
    CANCEL_DATA             numeric(1) DEFAULT 0,
    CREAT_DATE              timestamp,
    REVEAL_NAME             varchar(400),
    REPORT_TITLE_PARENT_ID  numeric,
    REPORT_TITLE_CHILD      varchar(400),
    REPORT_TITLE_OTHER      varchar(400),
    GROUND_SITUATION        varchar(400),
    OTHER_GROUND_SITUATION  varchar(4000),
    INJURE_IF_CONCERN       varchar(400),
    SPREAD_DISEASE          varchar(400),
    ELSE_SPREAD_DISEASE     varchar(4000),
    WORK_AGE                varchar(400)
);

-- 医护人员扎伤/针刺/破损/体液喷溅（锐器伤）登记表：卡号为报告卡类型名+日期+序号（序号即 AUTO_ID）
CREATE SEQUENCE SEQ_PRICKING_WOUND;
CREATE TABLE PRICKING_WOUND (
    AUTO_ID                 numeric PRIMARY KEY,
    CARD_NO                 varchar(50) UNIQUE,
    WORK_TYPE               varchar(400),
    WORK_TYPE_OTHER         varchar(400),
    VARIOUS_THINGS          varchar(400),
    VARIOUS_THINGS_OTHER    varchar(400),
    WHETHER_HBV             varchar(400),
    HBV_STATUS              varchar(400),
    SHARPS_INITIAL          varchar(400),
    HURT_INCORRECT          varchar(400),
    BLOOD_SPREAD            varchar(400),
    HARM_VENUE              varchar(400),
    HARM_VENUE_OTHER        varchar(400),
    HARM_VENUE_CAUSE        varchar(400),
    SHARPS_INITIALLY        varchar(400),
    SHARPS_INITIALLY_OTHER  varchar(400),
    BLOOD_WOUND             varchar(4000),
    INJURED_PATIENTS        varchar(4000),
    HBV                     varchar(400),
    HCV                     varchar(400),
    HIV                     varchar(400),
    SYPHILIS                varchar(400),
    DISEASE_OTHER           varchar(400),
    DISEASE_HAVE            varchar(400),
    OPERATION_STEP          varchar(400),
    OPERATION_OTHER         varchar(400),
    INJURED_PART            varchar(400),
    INJURY_OCCURS           varchar(400),
    DEGREE_INJURY           varchar(400)
);

-- 住院患者给药差错（用药疏忽差错）报告登记表：卡号为报告卡类型名+日期+序号（序号即 AUTO_ID）
CREATE SEQUENCE SEQ_HOSPITAL_GIVE_DRUG_ERROR;
CREATE TABLE HOSPITAL_GIVE_DRUG_ERROR (
    AUTO_ID                     numeric PRIMARY KEY,
    CARD_NO                     varchar(50) UNIQUE,
    FOR_EMPLOYEES               varchar(400),
    FOR_EMPLOYEES_OTHER         varchar(400),
    WHO_DISCOVERED              varchar(400),
    WHO_DISCOVERED_OTHER        varchar(400),
    WHEN_FOUND                  varchar(400),
    ADR                         varchar(400),
    ADMINISTRATION_ROUTE        varchar(400),
    ADMINISTRATION_ROUTE_OTHER  varchar(400),
    DRUG_SIMILARITY             varchar(400),
    DRUG_TYPE                   varchar(4000),
    ERROR_DRUG_TYPE             varchar(400),
    ERROR_DRUG_OTHER            varchar(400),
    PROXIMATE_CAUSE             varchar(400),
    PROXIMATE_CAUSE_OTHER       varchar(400),
    ERROR_PROCESS               varchar(4000),
    GENERAL_RESULT              varchar(400),
    SEVERE_CONSEQUENCE          varchar(4000)
);

-- 住院患者跌倒、坠床登记表：卡号为报告卡类型名+日期+序号（序号即 AUTO_ID）
CREATE SEQUENCE SEQ_TUMBLE_DROP_BED;
CREATE TABLE TUMBLE_DROP_BED (
    AUTO_ID                      numeric PRIMARY KEY,
    CARD_NO                      varchar(50) UNIQUE,
    PATIENT_CONSCIOUS            varchar(400),
    PATIENT_ABILITY              varchar(400),
    PATIENT_DOWNBED              varchar(400),
    INPATIENT_WARD               varchar(400),
    INPATIENT_WARD_WITHIN        varchar(400),
    IN_PATIENT_WARD_WITHINOTHER  varchar(400),
    INPATIENT_WARD_OUTER         varchar(400),
    MEDICAL_LABORATORY           varchar(400),
    INPATIENT_WARD_OTHER         varchar(400),
    PATIENT_ACTIVITY             varchar(400),
    PATIENT_COURSE               varchar(400),
    PATIENT_COURSE_OTHER         varchar(400),
    ANY_COMPANY                  varchar(400),
    DAMAGE_LEVEL                 varchar(400),
    TUMBLE_INJURY                varchar(400),
    TUMBLE_INJURY_OTHER          varchar(400),
    SHARPS_GOAL                  varchar(400),
    ENVIRONMENTAL_FACTOR         varchar(400),
    SHARPS_GOAL_OTHER            varchar(400),
    IN_HOSPITAL_DAYS             varchar(400),
    IN_HOSPITAL_DAYS_OTHER       varchar(400),
    PRESENCE_CONSTRAINTS         varchar(400)
);

-- 上传的分析文章：ID 为已有最大ID加1；PERMISSON 为 All 时全院可见，AAPPOINT_DEPT 指定可见的科室
CREATE TABLE ANNEX_WORD (
    ID                numeric PRIMARY KEY,
    TITLE             varchar(400),
    PERMISSON         varchar(50),
    REPORT_DEPT_NAME  varchar(100),
    LOAD_TIME         timestamp,
    AAPPOINT_DEPT     varchar(400)
);
-- 分析文章的附件：文件在服务器目录 FILE_FULL_PATH 下、文件名 TITLE，FILE_PATH 为网站内的相对路径，FILE_CONTENT 文件内容；
-- 保存文章时附件归到文章下（ARTICLE_REPORT_ID）
CREATE SEQUENCE SEQ_ANNEX_WORD_OTHER;
CREATE TABLE ANNEX_WORD_OTHER (
    ID                 numeric PRIMARY KEY,
    ARTICLE_REPORT_ID  numeric,
    TITLE              varchar(400),
    EXTENT_NAME        varchar(50),
    FILE_PATH          varchar(400),
    FILE_FULL_PATH     varchar(400),
    FILE_CONTENT       bytea
);
CREATE INDEX ANNEX_WORD_OTHER_ARTICLE ON ANNEX_WORD_OTHER (ARTICLE_REPORT_ID);

-- 药物不良反应/事件报告卡（新版）的附件：文件存于 FILE_FULL_PATH（web/UpLoadFile/DrugBadAction/）下，文件名为 DATE_STR_NAME + NAME；
-- ARTICLE_REPORT_ID 为卡号去掉前缀 DE 的数字（上传时为0，卡片保存时按附件ID关联），TYPE 1 为药物不良反应卡片；ID 取表中最大ID加1
CREATE TABLE DRUG_BAD_ACTION_OTHER (
    ID                 numeric PRIMARY KEY,
    ARTICLE_REPORT_ID  numeric DEFAULT 0,
    NAME               varchar(400),
    EXTENT_NAME        varchar(50),
    DATE_STR_NAME      varchar(50),
    FILE_PATH          varchar(400),
    FILE_FULL_PATH     varchar(400),
    TYPE               varchar(20),
    FILE_TYPE          varchar(50),
    FILE_TYPE_TEXT     varchar(200),
    REMARK             varchar(4000),
    FILE_CONTENT       bytea
);
CREATE INDEX DRUG_BAD_ACTION_OTHER_REPORT_ID ON DRUG_BAD_ACTION_OTHER (ARTICLE_REPORT_ID);

-- 用药不良事件报告卡（HS版）：卡号 Drug_Use_Hospital+日期+序号（序号即 AUTO_ID），CANCEL_DATA 1 为作废
CREATE SEQUENCE SEQ_DRUG_USE_EVENT_HS;
CREATE TABLE DRUG_USE_EVENT_HS (
    AUTO_ID                numeric PRIMARY KEY,
    CARD_NO                varchar(50) UNIQUE,
    CANCEL_DATA            numeric(1) DEFAULT 0,
    PAT_IN_HOS_CODE        varchar(400),
    PAT_NAME               varchar(400),
    PAT_SEX                varchar(400),
    PAT_AGE                varchar(400),
    PAT_PHONE              varchar(400),
    DIAGNOSE_NAME          varchar(4000),
    HAPPEN_TIME            varchar(400),
    DOCTOR_ORDER_ERROR     varchar(400),
    DOCTOR_INPUT_ERROR     varchar(400),
    DRUG_DISPENSING_ERROR  varchar(400),
    TRANSOPRT_ERROR        varchar(400),
    GIVE_DRUG_ERROR        varchar(400),
    UNKNOW                 varchar(400),
    GIVE_DRUG_TYPE         varchar(400),
    HAVE                   varchar(400),
    NOHAVE                 varchar(400),
    OTHER_ONE              varchar(4000),
    OTHER_TWO              varchar(4000),
    OTHER_THREE            varchar(4000),
    OTHER_FOUR             varchar(4000),
    OTHER_FIVE             varchar(4000),
    OTHER_SIX              varchar(4000),
    OTHER_SEVEN            varchar(4000),
    OTHER_EIGHT            varchar(4000),
    OTHER_NINE             varchar(4000),
    PAT_BEHAVIOR_RELEVANT  varchar(400),
    WORK_STATE_RELEVANT    varchar(400),
    PERSON_RELEVANT        varchar(400),
    DRUG_RELEVANT          varchar(400),
    COMMUNICATE_RELEVANT   varchar(400),
    EVENT_AFTER_REASON     varchar(4000),
    REPORT_DATE            timestamp,
    REPORT_DEPT_NAME       varchar(400),
    REPORT_DEPT_CODE       varchar(20),
    REPORT_USER_SYS_ID     varchar(20)
);

-- 药物滥用监测调查登记表：卡号 DrugAbuseSurveyListCardNo+日期+序号（序号即 AUTO_ID），CANCEL_DATA 1 为作废；
-- 查询按 REPORT_DEPT_CODE 限定非管理者所在科室（页面不填此列）
CREATE SEQUENCE SEQ_DRUG_ABUSE_SURVEY_LIST;
CREATE TABLE DRUG_ABUSE_SURVEY_LIST (
    AUTO_ID                      numeric PRIMARY KEY,
    CARD_NO                      varchar(50) UNIQUE,
    CANCEL_DATA                  numeric(1) DEFAULT 0,
    FILL_FORM_DATE               timestamp,
    REPORT_DEPT_CODE             varchar(20),
    UNAME                        varchar(100),
    ID_CARD_NUM                  varchar(50),
    MADICAL_RECORD_NUM           varchar(50),
    HOUSEHOLE_REGISTER_PROVINCE  varchar(100),
    HOUSEHOLE_REGISTER_CITY      varchar(100),
    HOUSEHOLE_REGISTER_COUNTY    varchar(100),
    CURRENT_RESIDENCE_PROVINCE   varchar(100),
    CURRENT_RESIDENCE_CITY       varchar(100),
    CURRENT_RESIDENCE_COUNTY     varchar(100),
    SEX                          varchar(10),
    NATION                       varchar(50),
    BIRTH_DATE                   timestamp,
    MARRY_STATUS                 varchar(50),
    EMPLOYMENT_STATUS            varchar(50),
    EDUCTION_DEGREE              varchar(50),
    FIRST_ABUSE_DRUG_TIME        varchar(50),
    PAST_DRUG_ABUSE              varchar(400),
    MAIN_ABUSE_DRUG_ONE          varchar(200),
    FIRST_ABUSE_AGE_ONE          varchar(20),
    GET_WAY_ONE                  varchar(100),
    USE_WAY_ONE                  varchar(100),
    ABUSE_NUM_ONE                varchar(50),
    EACH_COUNT_ONE               varchar(50),
    EACH_PAY_ONE                 varchar(50),
    MAIN_ABUSE_DRUG_TWO          varchar(200),
    FIRST_ABUSE_AGE_TWO          varchar(20),
    GET_WAY_TWO                  varchar(100),
    USE_WAY_TWO                  varchar(100),
    ABUSE_NUM_TWO                varchar(50),
    EACH_COUNT_TWO               varchar(50),
    EACH_PAY_TWO                 varchar(50),
    MAIN_ABUSE_DRUG_THREE        varchar(200),
    FIRST_ABUSE_AGE_THREE        varchar(20),
    GET_WAY_THREE                varchar(100),
    USE_WAY_THREE                varchar(100),
    ABUSE_NUM_THREE              varchar(50),
    EACH_COUNT_THREE             varchar(50),
    EACH_PAY_THREE               varchar(50),
    IS_SHARED_SYRINGES           varchar(20),
    ABUSE_DRUG_MAIN_REASON       varchar(200),
    ABUSE_DRUG_MAIN_PLACE        varchar(200),
    BODY_FLUID_TEST              varchar(100),
    DETECTION_DRUG               varchar(200),
    HIV_INSPECT                  varchar(100),
    IS_TREATMENT_ACCEPT          varchar(20),
    IS_FIRST_TREATMENT           varchar(20),
    DRUG_ABUSE_HISTORY           varchar(4000),
    DIAGNOSTIC_BASIS             varchar(4000),
    DRUG_DEPENDENCE              varchar(400),
    DRUG_ABUSE                   varchar(400),
    REPORTER                     varchar(50),
    REPORT_UNIT                  varchar(200),
    TEXT                         varchar(400),
    TEXT2                        varchar(400),
    TEXT3                        varchar(400),
    TEXT6                        varchar(400),
    TEXT7                        varchar(400),
    TEXT8                        varchar(400),
    TEXT19                       varchar(400),
    TEXT20                       varchar(400)
);

-- 吸毒报表新修订（母）：卡号 DRUG_ABUSE_SURVEY_NEW_CARD_NAME+日期+序号（序号即 AUTO_ID），CANCEL_DATA 1 为作废
CREATE SEQUENCE SEQ_DRUG_ABUSE_SURVEY_NEW;
CREATE TABLE DRUG_ABUSE_SURVEY_NEW (
    AUTO_ID                     numeric PRIMARY KEY,
    CARD_NO                     varchar(50) UNIQUE,
    CANCEL_DATA                 numeric(1) DEFAULT 0,
    FILL_FORM_DATE              timestamp,
    CONSULTATION_TYPE           varchar(50),
    OUTPATIENT_NUM              varchar(50),
    P_NAME                      varchar(100),
    P_SEX                       varchar(10),
    BIRTH_DATE                  timestamp,
    NATION                      varchar(50),
    HOUSE_REGIST_PROVINCE       varchar(100),
    HOUSE_REGIST_CITY           varchar(100),
    HOUSE_REGIST_COUNTY         varchar(100),
    CURRENT_RESIDENCE_PROVINCE  varchar(100),
    CURRENT_RESIDENCE_CITY      varchar(100),
    CURRENT_RESIDENCE_COUNTY    varchar(100),
    MARRY_STATUS                varchar(50),
    EMPLOYMENT_STATUS           varchar(50),
    EDUCTION_DEGREE             varchar(50),
    PRIMARY_ILL                 varchar(400),
    THIS_CLINICAL_DIAGNOSIS     varchar(400),
    IS_SHARED_SYRINGES          varchar(20),
    USE_DRUG_PLACE              varchar(200),
    USE_DRUG_DESCRIPTION        varchar(4000),
    DRUG_LEAD_REASULT           varchar(400),
    PROCESSING_RESULT           varchar(400),
    MEDICAL_DRUG                varchar(400),
    NON_MEDICAL_PSY_SUBSTANCES  varchar(400),
    GIVE_DRUG_ROUTE_SELECT      varchar(200),
    USE_DRUG_REASON_SELECT      varchar(200),
    GET_WAY_SELECT              varchar(200),
    OTHER_MARRY                 varchar(400),
    OTHER_WORK                  varchar(400),
    OTHER_PLACE                 varchar(400),
    OTHER_MEDICAL               varchar(400),
    OTHER_NO_MEDICAL            varchar(400),
    OTHER_ROUTE                 varchar(400),
    OTHER_REASON                varchar(400),
    OTHER_GET                   varchar(400),
    OTHER_NATION                varchar(400),
    HOSPITAL_NAME               varchar(400),
    INDIVIDUAL_CLINIC           varchar(400),
    RETAIL_DRUGSTORE            varchar(400),
    REPORTER                    varchar(50),
    REPORT_DEPT                 varchar(100),
    REPORT_COMPANY              varchar(200),
    CONTACTS                    varchar(100)
);
-- 吸毒报表新修订（子）所用药物：DRUG_NO 为母表 CARD_NO
CREATE SEQUENCE SEQ_DRUG_ABUSE_SURVEY_NEW_CHILD;
CREATE TABLE DRUG_ABUSE_SURVEY_NEW_CHILD (
    CHILD_ID              numeric DEFAULT nextval('SEQ_DRUG_ABUSE_SURVEY_NEW_CHILD') PRIMARY KEY,
    DRUG_NO               varchar(50),
    DRUG_NAME             varchar(200),
    FIRST_USE_DRUG_TIME   timestamp,
    DOSAGE_FORM           varchar(100),
    SPECIFICATIONS        varchar(100),
    ADMINISTRATION_DOSE   varchar(100),
    MEDICATION_DURATION   varchar(100),
    USE_DRUG_REESAON      varchar(200),
    GET_WAY               varchar(100),
    EACH_PAY              varchar(50)
);

-- 跌倒事件（护理不良事件报告卡的跌倒子表单）：卡号 fallEvent+日期+序号（序号即 CARD_ID）；
-- 护理不良事件卡片（MEDICAL_ADVERSE_EVENT.NURSE_EVENT_CHILD_CARD_NO）指向本卡，CANCEL_DATA 作废标志（0有效 1作废）
CREATE SEQUENCE SEQ_FALL_EVENT;
CREATE TABLE FALL_EVENT (
    CARD_ID                  numeric PRIMARY KEY,
    CARD_NO                  varchar(50) UNIQUE,
    REPORT_CARD_STATE        numeric,
    CANCEL_DATA              numeric(1) DEFAULT 0,
    CREAT_DATE               timestamp,
    GROUND_SITUATION         varchar(400),
    OTHER_GROUND_SITUATION   varchar(400),
    LIGHT_BRIGHT_NESS        varchar(400),
    CALLING_DEVICE_POSITION  varchar(400),
    CLOTHES                  varchar(400),
    AUXILIARY_NEANS          varchar(400),
    AUXILIARY_NEANS_OBJECT   varchar(400),
    FALLCOST                 varchar(400),
    FALLCOSTTOTAL            varchar(400),
    ACCOMPANY                varchar(400),
    INJURYLEVEL              varchar(400),
    FALLCOSTHAD              varchar(400),
    FALLCOSTHADTOTAL         varchar(400),
    DRUG_FACTORS             varchar(400),
    OTHER_DRUG_FACTORS       varchar(400),
    TREATMENT                varchar(400),
    ANESTHETIC_REACTION      varchar(400),
    PASTHISTORY              varchar(400),
    CONSCIOUSNESS_STATE      varchar(400),
    SENSORY_ORGANS           varchar(400),
    PHYSICAL_CONDITION       varchar(400),
    OTHER                    varchar(4000)
);

-- 离床坠床事件（护理不良事件报告卡的坠床子表单）：卡号为日期时间+流水号（流水号表 AUTO_ID 11），AUTO_ID 取自 SEQ_FALL_BED_EVENT；
-- 护理不良事件卡片的 NURSE_EVENT_CHILD_CARD_NO 指向本卡
CREATE SEQUENCE SEQ_FALL_BED_EVENT;
CREATE TABLE FALL_BED_EVENT (
    AUTO_ID                  numeric PRIMARY KEY,
    CARD_NO                  varchar(50) UNIQUE,
    CANCEL_DATA              numeric(1) DEFAULT 0,
    CREAT_DATE               timestamp,
    SICKBED_BRAKE            varchar(400),
    BED_PROFILE_USE          varchar(400),
    CALL_DEVICE_POSITION     varchar(400),
    COMMON_OBJECT_POSITIONN  varchar(400),
    CONSTRAINTS_USE          varchar(400),
    CONSTRAINTS_USE_OBJECT   varchar(400),
    OTHER_CONSTRAINTS_USE    varchar(400),
    AUXILIARY_NEANS          varchar(400),
    AUXILIARY_NEANS_OBJECT   varchar(400),
    FALL_SCORE               varchar(400),
    FALL_SCORE_TOTAL         varchar(400),
    FALL_SCORE_HAD           varchar(400),
    FALL_SCORE_HAD_TOTAL     varchar(400),
    ACCOMPANY                varchar(400),
    INJURY_LEVEL             varchar(400)
);

-- VTE（静脉血栓栓塞症）事件报告卡：卡号 vteEvent+日期+序号（序号即 ID），REPORT_TMIE 上报时间，CANCLE_DATA 作废标志（'0'有效 '1'作废）
CREATE SEQUENCE SEQ_VTE_EVENT;
CREATE TABLE VTE_EVENT (
    ID                   numeric PRIMARY KEY,
    CARD_NO              varchar(50) UNIQUE,
    REPORT_TMIE          timestamp,
    CANCLE_DATA          varchar(1) DEFAULT '0',
    PAT_IN_HOS_CODE      varchar(400),
    PAT_NAME             varchar(400),
    PAT_AGE              varchar(400),
    PAT_SEX              varchar(400),
    PAT_DEPT_NAME        varchar(400),
    DIAGNOSE             varchar(4000),
    BED_CODE             varchar(400),
    ADMISSION_DATE       timestamp,
    CARE_LEVEL           varchar(400),
    PATIENT_TELEPHONE    varchar(400),
    CULTURAL_DEGREE      varchar(400),
    VTE_DATE             timestamp,
    ADMISSION_VTE        varchar(400),
    LAST_VTE             varchar(400),
    CONSULTATION         varchar(400),
    VTE_DEPTNAME         varchar(400),
    VTEDEPTNAME_OTHER    varchar(400),
    PE_DEATH             varchar(400),
    THROMBOSIS           varchar(400),
    THROMBOSIS_OTHER     varchar(400),
    CAUSE_OF_THROMBOSIS  varchar(400),
    CAUSEOFTHROMBOSIS_A  varchar(400),
    CAUSEOFTHROMBOSIS_B  varchar(400),
    CAUSEOFTHROMBOSIS_C  varchar(400),
    CAUSEOFTHROMBOSIS_D  varchar(400),
    CAUSEOFTHROMBOSIS_E  varchar(400),
    PASS_THROUGH         varchar(4000),
    REPORT               varchar(400),
    REPORT_NAME          varchar(400)
);

-- 跌倒坠床报告卡（HS版，BLYQ 表单同表）：卡号 FEH+日期+序号（序号即 AUTO_ID），CANCEL_DATA 作废标志（0有效 1作废）
CREATE SEQUENCE SEQ_FALL_EVENT_NEW_HS;
CREATE TABLE FALL_EVENT_NEW_HS (
    AUTO_ID                         numeric PRIMARY KEY,
    CARD_NO                         varchar(50) UNIQUE,
    CANCEL_DATA                     numeric(1) DEFAULT 0,
    PAT_IN_HOS_CODE                 varchar(400),
    PAT_OUT_CODE                    varchar(400),
    PAT_SEX                         varchar(400),
    PAT_AGE                         varchar(400),
    PAT_NAME                        varchar(400),
    PAT_DEPT_NAME                   varchar(400),
    BED_CODE                        varchar(400),
    DIAGNOSE                        varchar(4000),
    HAPPEN_TIME                     timestamp,
    REPORT_DATE                     timestamp,
    FALL_TIMES                      varchar(400),
    FALL_TIMES_OTHER                varchar(400),
    FALL_DANGER_CROWD               varchar(400),
    FALL_DANGER_OTHER               varchar(400),
    DEPEND_ACTIVE_ABILITY           varchar(400),
    DEPEND_ACTIVE_OTHER             varchar(400),
    DAILIY_COMPANY_CROWD            varchar(400),
    HAPPEN_EVENT_COMPANY            varchar(400),
    HAVE_COMPANY                    varchar(400),
    HAVE_COMPANY_ILLUSTRATE         varchar(4000),
    USEOF_DAILY_TOOLS               varchar(400),
    HAVE_DAILY_TOOLS                varchar(400),
    HAVE_DAILY_OTHER                varchar(400),
    HAVE_DAILY_TOOLS_ILLUSTRATE     varchar(4000),
    USEOF_FALL_TOOLS                varchar(400),
    HAVE_FALL_TOOLS                 varchar(400),
    USEOF_FALL_TOOLS_ILLUSTRATE     varchar(4000),
    USEOF_BED_BEFORE_INCIDENT       varchar(400),
    HAPPEN_ACIVITY_PROCESS          varchar(400),
    HAPPEN_ACIVITY_PROCESS_OTHER    varchar(400),
    FALL_PLACE                      varchar(400),
    PATIENT_AWARENESS               varchar(400),
    HOSPITAL_STANDARD_PREVENT       varchar(400),
    HAVE_STANDARD_PREVENTION        varchar(400),
    OTHER_HAVE_STANDARD_PREVENTION  varchar(400),
    INCIDENT_POSSIBLE_CAUSE         varchar(400),
    OTHER_INCIDENT_POSSIBLE_CAUSE   varchar(400),
    OTHER_STATE_DESIGN              varchar(400),
    OTHER_FACILITY_FACTOR           varchar(400),
    OTHER_ENVIRONMENT_FACTOR        varchar(400),
    OTHER_DRUG_USE                  varchar(400),
    EVENT_POSSIBLE_REASON           varchar(4000),
    PAST_HSTORY_OTHER               varchar(400),
    OTHER_FACTORS_HS                varchar(400),
    FALL_SCORE                      varchar(400),
    PENDANT_T                       varchar(50),
    PENDANT_P                       varchar(50),
    PENDANT_R                       varchar(50),
    PENDANT_BR                      varchar(50),
    IMPACT_DEGREE                   varchar(400),
    HAVE_INGURE_IMPACT              varchar(400),
    OTHER_HAVE_INGURE_IMPACT        varchar(400),
    INJURY_DEGREE                   varchar(400),
    SCRATCH_SPOT                    varchar(400),
    SCRATCH_AREA                    varchar(400),
    BLEEDING_SITE                   varchar(400),
    FOUL_AREA                       varchar(400),
    TORN_AREA                       varchar(400),
    TEAR_AREA                       varchar(400),
    FRACTURE_AREA                   varchar(400),
    HEAD_INJURY                     varchar(400),
    DEATH_NOTE                      varchar(4000),
    FALLING_BED                     varchar(400),
    FALLING_BED_OTHER               varchar(400),
    ADVERSE_HAPPEN_CROWD            varchar(400),
    OTHER_ADVERSE_HAPPEN_CROWD      varchar(400),
    INSTANT_DEAL_INCIDENT           varchar(400),
    OTHER_INSTANT_DEAL_INCIDENT     varchar(400),
    INFORM_DATE                     timestamp,
    LOOK_DATE                       timestamp,
    OTHER_DEAL_SITUATION            varchar(4000),
    OTHER_IMPORT_ILLUSTRATE         varchar(4000),
    OTHER_DEAL_ANALYSIS             varchar(4000),
    CONSTANT_IMPROVE_MEASURE        varchar(4000),
    ADVERSE_EVENT_ACCESS            varchar(4000),
    NURSE_DEPARTMENT_SIGN           varchar(400),
    SIGN_DATE                       timestamp,
    REPORT_DEPT_NAME                varchar(400),
    REPORT_DEPT_CODE                varchar(50),
    REPORT_USER_SYS_ID              varchar(20)
);

-- 导管滑脱病情上报（HS版）：卡号 ModuleTongYongGeWei+日期+序号（序号即 AUTO_ID），CANCEL_DATA 作废标志（0有效 1作废）；
-- PRESSURE_ULCERS_SOURCE、VERSION 为导出查询的条件列
CREATE SEQUENCE SEQ_CATHETER_SLIPPAGE_HS;
CREATE TABLE CATHETER_SLIPPAGE_HS (
    AUTO_ID                 numeric PRIMARY KEY,
    CARD_NO                 varchar(50) UNIQUE,
    CANCEL_DATA             numeric(1) DEFAULT 0,
    PAT_IN_HOS_CODE         varchar(400),
    PAT_SEX                 varchar(400),
    PAT_AGE                 varchar(400),
    PAT_NAME                varchar(400),
    PAT_DEPT_NAME           varchar(400),
    PAT_DEPT_ID             varchar(50),
    DIAGNOSE_NAME           varchar(4000),
    PAT_SENSE               varchar(400),
    IS_CALM                 varchar(400),
    IS_BOUND                varchar(400),
    SLIPPAGE_SCORE          varchar(400),
    RASS_SCORE              varchar(400),
    HAPPEN_TIME             timestamp,
    BG_NUM                  varchar(400),
    HAVE_ACCOMPANY          varchar(400),
    IS_IN_SCENE             varchar(400),
    SCENE_PERSON            varchar(400),
    OT_SCENE_PERSON         varchar(400),
    ACTIVITY                varchar(400),
    OT_ACTIVITY             varchar(400),
    ERROR_TYPE              varchar(400),
    SLIPPAGE                varchar(400),
    PIPING_TYPE             varchar(400),
    OT_PIPING_TYPE          varchar(400),
    MATERIAL                varchar(400),
    RE_INTUBATE             varchar(400),
    TELL_HOUR               varchar(20),
    TELL_MINUTE             varchar(20),
    VISIT_HOUR              varchar(20),
    VISIT_MINUTE            varchar(20),
    HAVE_PROCESS            varchar(400),
    STANDARD_PROCESS        varchar(400),
    OT_PROCESS              varchar(400),
    EVENT_REASON            varchar(400),
    OT_EVENTREASON          varchar(400),
    OT_EVENTREASON1         varchar(400),
    OT_EVENTREASON2         varchar(400),
    OT_EVENTREASON3         varchar(400),
    OT_EVENTREASON4         varchar(400),
    HHB                     varchar(400),
    POSSIBLE_REASONS        varchar(4000),
    ANALYSIS                varchar(4000),
    INFLUENCE               varchar(400),
    OT_INFLUENCE            varchar(400),
    HURT                    varchar(400),
    BAD_PERSONS             varchar(400),
    OT_BAD_PERSONS          varchar(400),
    TREAT_MEASURES          varchar(400),
    OT_TREAT_MEASURES1      varchar(400),
    OT_TREAT_MEASURES2      varchar(400),
    OT_TREAT_MEASURES3      varchar(400),
    IMPROVE_MEASURES        varchar(4000),
    EVENT_APPRAISE          varchar(4000),
    PRESSURE_ULCERS_SOURCE  varchar(400),
    VERSION                 varchar(50),
    REPORT_DATE             timestamp,
    REPORT_DEPT_NAME        varchar(400),
    REPORT_DEPT_CODE        varchar(50),
    REPORT_USER_SYS_ID      varchar(20),
    REPORT_USER_NAME        varchar(400)
);

-- 跌倒坠床风险评估单：每个住院患者（PAT_IN_HOS_CODE）一张
CREATE TABLE FALL_EVENT_RISK_ASSESS (
    PAT_IN_HOS_CODE      varchar(50) PRIMARY KEY,
    REPORT_DATE          timestamp,
    PAT_DEPT             varchar(400),
    BED_NO               varchar(50),
    PAT_NAME             varchar(400),
    PAT_SEX              varchar(20),
    PAT_AGE              varchar(50),
    DIAGNOSIS            varchar(4000),
    ILLNESS              varchar(400),
    NURSE_LEVEL          varchar(400),
    RISK_FACTORS         varchar(4000),
    ROUTINE_PRECAUTIONS  varchar(4000),
    TARGET_PREVENTIVE    varchar(4000),
    RESPONSIBLE_NURSE    varchar(100),
    HEAD_NURSE           varchar(100)
);

-- 跌倒坠床风险评估单的各次评分（按住院号）：各危险因素分值，TOTAL_SCORE 总分（≥4分为高危）
CREATE SEQUENCE SEQ_FALL_EVENT_RISK_ASSESS_C;
CREATE TABLE FALL_EVENT_RISK_ASSESS_C (
    ID                    numeric DEFAULT nextval('SEQ_FALL_EVENT_RISK_ASSESS_C') PRIMARY KEY,
    PAT_IN_HOS_CODE       varchar(50),
    SCORE_DATE            timestamp,
    AGE                   varchar(20),
    FALL_HISTORY          varchar(20),
    BALANCE_ABILITY       varchar(20),
    MENTALITY             varchar(20),
    NUTRITION_SLEEP       varchar(20),
    VISION                varchar(20),
    EXPRESSIVE_ABILITY    varchar(20),
    SPECIAL_DRUGS         varchar(20),
    CHRONIC_DISEASE       varchar(20),
    URINARY_INCONTINENCE  varchar(20),
    OTHER_RISK_FACTORS    varchar(400),
    TOTAL_SCORE           varchar(20),
    ASSESS_NURSE          varchar(100)
);
CREATE INDEX FALL_EVENT_RISK_ASSESS_C_PAT ON FALL_EVENT_RISK_ASSESS_C (PAT_IN_HOS_CODE);

-- 管路滑脱风险评估单：每个住院患者（PAT_IN_HOS_CODE）一张，CARD_ID 为已有最大值加1
CREATE TABLE CATHETER_RISK_ASSESS (
    CARD_ID          varchar(20) PRIMARY KEY,
    PAT_IN_HOS_CODE  varchar(50) UNIQUE,
    DEPT_NAME        varchar(400),
    BED_NO           varchar(50),
    PAT_NAME         varchar(400),
    PAT_SEX          varchar(20),
    PAT_AGE          varchar(50),
    PAT_DIAGNOSE     varchar(4000),
    PAT_IN_HOS_TIME  timestamp,
    PREVETION        varchar(4000),
    OTHER_PREVETION  varchar(4000),
    IS_HAPPEN        varchar(20),
    CATHETER_NAME    varchar(400),
    IS_REPORT        varchar(20),
    NURSE_SIGN       varchar(100),
    NURSE_MANA       varchar(100)
);

-- 管路滑脱风险评估单的各次评估（按住院号）：各导管及患者情况分值，SCORE 总分（≥12分为高危）
CREATE SEQUENCE SEQ_CATHETER_RISK_ASSESS_COLUMN;
CREATE TABLE CATHETER_RISK_ASSESS_COLUMN (
    ID                     numeric DEFAULT nextval('SEQ_CATHETER_RISK_ASSESS_COLUMN') PRIMARY KEY,
    CARD_ID                varchar(20),
    PAT_IN_HOS_CODE        varchar(50),
    ASSESS_TIME            timestamp,
    TRACHEA_CANNULA        varchar(20),
    TRACHEOTOMY_CANNULA    varchar(20),
    DRAINAGE_TUBE          varchar(20),
    HAD_ANASTOMOTIC        varchar(20),
    DIALYSIS_TUBE          varchar(20),
    ARTERY_INTUBATION      varchar(20),
    URETERAL               varchar(20),
    DECOMPRESSION_TUBE     varchar(20),
    ABDOMINAL_TUBE         varchar(20),
    PICC                   varchar(20),
    URETHRAL_SUPPORT_TUBE  varchar(20),
    MAKE_FISTULA           varchar(20),
    OXYGEN_TUBE            varchar(20),
    AGITATED               varchar(20),
    UNCONSCIOUSNESS        varchar(20),
    YOUNGCHILD             varchar(20),
    NOFIT                  varchar(20),
    SCORE                  varchar(20)
);
CREATE INDEX CATHETER_RISK_ASSESS_COLUMN_PAT ON CATHETER_RISK_ASSESS_COLUMN (PAT_IN_HOS_CODE);

-- 压力性损伤类报告卡（压力性皮肤损伤、压疮、高风险压疮、器械相关性压力性损伤、高危压力性损伤、院外带入压疮）与灼烫、置管滑脱事件报告

-- 压力性皮肤损伤院内发生情况登记表：卡号 PressureSkinInjury+日期+序号（CARD_ID），RPT_CLASS 填报的表单类别（页面的 Pressure），REPORT_CARD_STATE 卡片状态，CANCEL_DATA 作废标志（0有效 1作废）；同表记压疮讨论记录与转科记录
CREATE SEQUENCE SEQ_PRESSURE_SKIN_INJURY;
CREATE TABLE PRESSURE_SKIN_INJURY (
    CARD_ID                        numeric PRIMARY KEY,
    CARD_NO                        varchar(50) UNIQUE,
    REPORT_CARD_STATE              numeric,
    CREAT_DATE                     timestamp,
    PAT_DEPT_NAME                  varchar(400),
    PAT_DEPT_ID                    varchar(400),
    PAT_SEXNAME                    varchar(400),
    PAT_AGE                        varchar(400),
    PAT_NAME                       varchar(400),
    PAT_BED_CODE                   varchar(400),
    PAT_IN_HOS_ID                  varchar(400),
    PAT_IN_HOS_TIME                timestamp,
    DIAGNOSE                       varchar(4000),
    REPROTER                       varchar(400),
    REPOREER_USER_ID               varchar(400),
    REPORT_DATE                    timestamp,
    REPORT_DEPT_NAME               varchar(400),
    PAT_STATUS                     varchar(400),
    OTHER_PAT_STATUS               varchar(4000),
    PAT_STATUS_OPREATE             varchar(400),
    NORTON_GRADE                   varchar(400),
    PRESSURE_ULCERS_SOURCE         varchar(400),
    PRESSURE_ULCERS_SOURCE_OUT     varchar(400),
    PRESSURE_ULCERS_SOURCE_DEPT    varchar(400),
    PRESSURE_ULCERS_DATE           timestamp,
    PRESSURE_ULCERS_SITE_OF_MANY   varchar(4000),
    REASON_ANALYSIS                varchar(4000),
    OTHER_REASON_ANALYSIS          varchar(4000),
    VESTS                          varchar(400),
    DECLARE_PRESSURE               varchar(400),
    EXPECTED                       varchar(400),
    NURSE_LEVEL                    varchar(400),
    DEAL_PRESSURE                  varchar(4000),
    OTHER_DEAL_PRESSURE            varchar(4000),
    PAT_DEATHOROUTHOS              varchar(400),
    ANALY_NURSE                    varchar(4000),
    ANALY_HEADNURSE                varchar(4000),
    DEATH_OROUTTIME                timestamp,
    STEALTH_SAID                   varchar(400),
    SURROUDING_SKIN                varchar(400),
    OTHER_SURROUDING_SKIN          varchar(4000),
    STAGES                         varchar(400),
    TREAT_PRESSURE                 varchar(4000),
    OTHER_TREAT_PRESSURE           varchar(4000),
    STEALTH_SAID_AREA              varchar(400),
    STEALTH_SAID_ARE               varchar(400),
    PRESSURE_ULCERS_SITE           varchar(400),
    OTHER_PRESSURE_ULCERS_SITE     varchar(4000),
    PREVENT_STEP                   varchar(4000),
    LOCAL_TREATMENT                varchar(4000),
    FAMILY_NAME                    varchar(400),
    RELATIONSHIP_PATIENTS          varchar(400),
    SIGN_DATE                      timestamp,
    IS_ASSESS                      varchar(400),
    ASSESS_TOOLS                   varchar(400),
    OTHER_TOOLS                    varchar(4000),
    ASSESS_LEVEL                   varchar(400),
    ASSESS_TIME                    varchar(400),
    LAST_ASSESS_LEVEL              varchar(400),
    IS_OR_PRESSURE_SORES           varchar(400),
    WHETHER_TREAT                  varchar(4000),
    TREAT_OPNION                   varchar(4000),
    LOCAL_TREATMENT_HJ             varchar(4000),
    OTHER_LOCAL_TREATMENT_HJ       varchar(4000),
    QC_LOCAL_TREATMENT_HJ          varchar(4000),
    QC_OTHER_LOCAL_TREATMENT_HJ    varchar(4000),
    HEAD_NAME                      varchar(400),
    VERSION                        varchar(400),
    ELIGIBILITY                    varchar(400),
    GROUP_SIGN                     varchar(400),
    ELIGIBILITY_NURSE              varchar(400),
    NURSING_SIGN                   varchar(400),
    OUT_COME                       varchar(400),
    HIGH_PRESSURE_OUT_COME         varchar(400),
    PRECLIPACH                     varchar(400),
    PRECLIPACH_DATE                timestamp,
    NURSING_SIGN_DATE              timestamp,
    GROUP_SIGN_DATE                timestamp,
    SIZES                          varchar(400),
    SEVERE_PATIENTS                varchar(400),
    EXCLUDED_CASES                 varchar(400),
    IS_TRUE                        varchar(400),
    IS_TRUE_OHTER                  varchar(400),
    THE_CAPA                       varchar(400),
    THE_CAPA_OTHER                 varchar(400),
    NATURE_JUDGEMENT               varchar(4000),
    NURSE_RECORD                   varchar(4000),
    NURSE_RECORD_REASON            varchar(4000),
    CURRENT_SITUATION              varchar(4000),
    SUGGESTION                     varchar(4000),
    OTHER_CHARACTER                varchar(4000),
    GROUP_SIGN_QX                  varchar(400),
    GROUP_SIGN_DATEQX              timestamp,
    EVALUATION                     varchar(4000),
    PLSSUREULCERS_DEPTS            varchar(400),
    HEAD_NURSE                     varchar(400),
    MASTER_SIGNATURE               timestamp,
    HEAD_NAMETWO                   varchar(400),
    GROUPSIGNDATE_TWO              timestamp,
    HEADNURSE_TWO                  varchar(400),
    GROUPSIGNDATEQX_THREE          timestamp,
    OTHER_DESCRIPTION              varchar(4000),
    PRESSURE_SKIN_CHILD_CARD_NO    varchar(400),
    PLSSURE_ULCERS_SOURCE_IN       varchar(400),
    PLSSURE_ULCERS_SOURCEIN_OTHER  varchar(400),
    PLSSURE_ULCERS_SOURCEOUT_OTHER varchar(400),
    DAMAGE_DAY                     varchar(400),
    BRIEF_INTRODUCTION             varchar(4000),
    CAUSE_PRESSURE                 varchar(4000),
    ADITOR_SIGNDATE                timestamp,
    ADITORSIGN                     varchar(400),
    ADITOR                         varchar(400),
    ADITOR_OPTION                  varchar(400),
    TRANSFER_DEPARTMENT            varchar(400),
    DEPARTMENT_REMARK              varchar(4000),
    TRANSFER_DEPARTMENT_TIME       timestamp,
    DISCUSSION_TIME                timestamp,
    SPOT                           varchar(400),
    NZERO                          varchar(400),
    NONE                           varchar(400),
    NTWO                           varchar(400),
    NTHREE                         varchar(400),
    NFOUR                          varchar(400),
    PRESSURE_GROUP                 varchar(400),
    CAUSE_ANALYSIS                 varchar(4000),
    DISCUSSION                     varchar(4000),
    IMPROVEMENT                    varchar(4000),
    CANCEL_DATA                    numeric(1) DEFAULT 0,
    RPT_CLASS                      varchar(20)
);

-- 压力性皮肤损伤院内损伤部位：CARD_NO_CHILD、CARD_ID_CHILD 为所属登记表的卡号和ID（单独添加的部位为 PressureSkin+日期+序号）
CREATE SEQUENCE SEQ_PRESSURE_SKIN_INJURY_CHILD;
CREATE TABLE PRESSURE_SKIN_INJURY_CHILD (
    CHILD_ID                 numeric DEFAULT nextval('SEQ_PRESSURE_SKIN_INJURY_CHILD') PRIMARY KEY,
    CARD_ID_CHILD            numeric,
    CARD_NO_CHILD            varchar(50),
    CREAT_DATE               timestamp,
    PRESSURE_SKIN_SITE       varchar(400),
    OTHER_PRESSURE_SKIN_SITE varchar(4000),
    SIZES                    varchar(400),
    STEALTH_SAID             varchar(400),
    WOUND_COLOR              varchar(400),
    PERCOLATE                varchar(400),
    PERCOLATE_COLOR          varchar(400),
    OTHER_PERCOLATE_COLOR    varchar(4000),
    SURROUDING_SKIN          varchar(400),
    OTHER_SURROUDING_SKIN    varchar(4000),
    SMELLS                   varchar(400),
    OTHER_SMELL              varchar(4000),
    EDGE                     varchar(400),
    OTHER_EDGE               varchar(4000),
    PAIN                     varchar(400),
    MANY_STAGES              varchar(400),
    STAGES                   varchar(400),
    DIRECT                   varchar(400),
    COLOR_SIZE               varchar(400),
    COLOR_SIZEONE            varchar(400),
    COLOR_SIZETWO            varchar(400),
    COLOR_SIZETHREE          varchar(400),
    COLOR_SIZEFOUR           varchar(400)
);
CREATE INDEX PRESSURE_SKIN_INJURY_CHILD_CARD_NO ON PRESSURE_SKIN_INJURY_CHILD (CARD_NO_CHILD);

-- 压力性皮肤损伤院外带入的损伤部位：CARD_NO_CHILD、CARD_ID_CHILD 为所属登记表的卡号和ID
CREATE SEQUENCE SEQ_OUT_PRESSURE_SKIN_INJURY_CHILD;
CREATE TABLE OUT_PRESSURE_SKIN_INJURY_CHILD (
    CHILD_ID                 numeric DEFAULT nextval('SEQ_OUT_PRESSURE_SKIN_INJURY_CHILD') PRIMARY KEY,
    CARD_ID_CHILD            numeric,
    CARD_NO_CHILD            varchar(50),
    CREAT_DATE               timestamp,
    PRESSURE_SKIN_SITE       varchar(400),
    OTHER_PRESSURE_SKIN_SITE varchar(4000),
    SIZES                    varchar(400),
    STEALTH_SAID             varchar(400),
    WOUND_COLOR              varchar(400),
    PERCOLATE                varchar(400),
    PERCOLATE_COLOR          varchar(400),
    SURROUDING_SKIN          varchar(400),
    SMELLS                   varchar(400),
    EDGE                     varchar(400),
    PAIN                     varchar(400),
    MANY_STAGES              varchar(400),
    STAGES                   varchar(400)
);
CREATE INDEX OUT_PRESSURE_SKIN_INJURY_CHILD_CARD_NO ON OUT_PRESSURE_SKIN_INJURY_CHILD (CARD_NO_CHILD);

-- 压力性损伤（压疮）报告卡：卡号 PRESSURE_INJURY+日期+序号（AUTO_ID），CANCEL_DATA 作废标志（0有效 1作废）
CREATE SEQUENCE SEQ_PRESSURE_INJURY;
CREATE TABLE PRESSURE_INJURY (
    AUTO_ID            numeric PRIMARY KEY,
    CARD_NO            varchar(50) UNIQUE,
    PAT_IN_HOS_CODE    varchar(400),
    PAT_SEX            varchar(400),
    PAT_AGE            varchar(400),
    PAT_NAME           varchar(400),
    DIAGNOSE_NAME      varchar(4000),
    PAT_IN_TIME        timestamp,
    ADL_SCORE          varchar(400),
    SELF_ABILITY       varchar(400),
    ACCOMPANY          varchar(400),
    RISK_SCORE         varchar(400),
    OT_RISK_SCORE      varchar(4000),
    PRESSURE_SCORE     varchar(400),
    NURSE_RANK         varchar(400),
    FOUND_DATE1        timestamp,
    REPORT_TIME1       timestamp,
    PRESSURE_PLACE1    varchar(400),
    OTHER_PLACE1       varchar(4000),
    PRESSURE_CLASS1    varchar(400),
    PRESSURE_AREA1     varchar(400),
    FOUND_DATE2        timestamp,
    REPORT_TIME2       timestamp,
    PRESSURE_PLACE2    varchar(400),
    OTHER_PLACE2       varchar(4000),
    PRESSURE_CLASS2    varchar(400),
    PRESSURE_AREA2     varchar(400),
    FOUND_DATE3        timestamp,
    REPORT_TIME3       timestamp,
    PRESSURE_PLACE3    varchar(400),
    OTHER_PLACE3       varchar(4000),
    PRESSURE_CLASS3    varchar(400),
    PRESSURE_AREA3     varchar(400),
    PRESSURE_REASON    varchar(4000),
    OT_REASON1         varchar(4000),
    OT_REASON2         varchar(4000),
    OT_REASON3         varchar(4000),
    OT_REASON4         varchar(4000),
    NURSE_MEASURE      varchar(4000),
    OT_NURSE_MEASURE   varchar(4000),
    INFLUENCE          varchar(4000),
    HURT               varchar(400),
    OT_INFLUENCE       varchar(4000),
    BAD_PERSONS        varchar(400),
    OT_BAD_PERSONS     varchar(4000),
    ANALYSIS           varchar(4000),
    IMPROVE_MEASURES   varchar(4000),
    EVENT_APPRAISE     varchar(4000),
    REPORT_DEPT_NAME   varchar(400),
    REPORT_DEPT_CODE   varchar(400),
    REPORT_USER_SYS_ID varchar(400),
    REPORT_DATE        timestamp,
    REPORT_USER_NAME   varchar(400),
    PAT_DEPT_NAME      varchar(400),
    PAT_DEPT_ID        varchar(400),
    PRESSURE_RANK      varchar(400),
    CANCEL_DATA        numeric(1) DEFAULT 0
);

-- 高风险压疮登记卡：卡号 高风险压疮登记卡+日期+序号（CARD_ID），REVIEW_SIGNATURSE 审核签名（空为未审核），CANCEL_DATA 作废标志（0有效 1作废）
CREATE SEQUENCE SEQ_HIGH_RISK_PRESSURE_ULCERS;
CREATE TABLE HIGH_RISK_PRESSURE_ULCERS (
    CARD_ID                  numeric PRIMARY KEY,
    CARD_NO                  varchar(50) UNIQUE,
    CREAT_DATE               timestamp,
    REPORT_CARD_STATE        numeric,
    PAT_DEPT_NAME            varchar(400),
    PAT_DEPT_ID              varchar(400),
    PAT_SEXNAME              varchar(400),
    PAT_AGE                  varchar(400),
    PAT_NAME                 varchar(400),
    DECLARANT                varchar(400),
    PAT_IN_HOS_ID            varchar(400),
    HEAD_NURSE               varchar(400),
    ACCEPT_ANCEREQUIRMENTS   varchar(4000),
    DIAGNOSE                 varchar(4000),
    NORTON_GRADE             varchar(400),
    ACCEPT_DATE              timestamp,
    FPRSLOT                  varchar(400),
    COMA                     varchar(400),
    HEPATIC_FAILURE          varchar(400),
    HEART_FAILURE            varchar(400),
    RESPIRATORY_FAILURE      varchar(400),
    HEMIPLEGIA               varchar(400),
    HEAD_HEMIPLEGIA          varchar(400),
    HIGH_PARAPLEGIA          varchar(400),
    PELVICFRACTURE           varchar(400),
    UNSTABL_EVITAL_SIGNS     varchar(400),
    OTHER_ESSENTIALREASON    varchar(4000),
    ADVANCE_AGE              varchar(400),
    ALBUMIN                  varchar(400),
    SKELE_TONIZE             varchar(400),
    HIGH_TEDEMA              varchar(400),
    GATISM                   varchar(400),
    GATISMS                  varchar(400),
    OTHER_OPTIONAL           varchar(4000),
    PRECAUTION_ARYMEASURES   varchar(4000),
    OUTCOME_STATUS           varchar(400),
    ELIGIBILITY              varchar(400),
    OPTIONAL_CONDITION       varchar(4000),
    REVIEW_SIGNATURSE        varchar(400),
    SIGNATURE_DATE           timestamp,
    DECLARANT_USER_ID        varchar(400),
    REVIEW_USER_ID           varchar(400),
    ADMISSION_TIME           timestamp,
    NURSELEVEL_TOPAT         varchar(400),
    NURSING_MANAGEMENT       varchar(400),
    PRESSURE_TOOL            varchar(400),
    REVIEW                   varchar(400),
    FOLLOW                   varchar(400),
    FOLLOW_DATE              timestamp,
    BED_NO                   varchar(400),
    NURSING_MANAGEMENT_OTHER varchar(400),
    LARGE_HEADNURSE          varchar(400),
    LARGE_HEADNURSE_TIME     timestamp,
    ADDITIONAL_CONDITIONS    varchar(4000),
    BRADEN_SOCE              varchar(400),
    CANCEL_DATA              numeric(1) DEFAULT 0
);

-- 医疗器械相关性压力性损伤报告卡：卡号 医疗器械相关性压力性损伤+日期+序号（CARD_ID），CANCEL_DATA 作废标志（0有效 1作废）
CREATE SEQUENCE SEQ_MEDICAL_DEVICE_INJURY;
CREATE TABLE MEDICAL_DEVICE_INJURY (
    CARD_ID              numeric PRIMARY KEY,
    CARD_NO              varchar(50) UNIQUE,
    PAT_DEPT_NAME        varchar(400),
    PAT_NAME             varchar(400),
    PAT_SEXNAME          varchar(400),
    PAT_IN_HOS_ID        varchar(400),
    BED_CODE             varchar(400),
    PAT_AGE              varchar(400),
    DIAGNOSE             varchar(4000),
    PAT_IN_HOS_TIME      timestamp,
    DECLARANT            varchar(400),
    HEAD_NURSE           varchar(400),
    REPORT_DATE          timestamp,
    REPORT_REASON        varchar(4000),
    INJURY_TYPE          varchar(400),
    MEDICAL_INJURY       varchar(400),
    OTHER_MEDICAL_INJURY varchar(4000),
    WHY_REASON           varchar(4000),
    PREVENT_METHOD       varchar(4000),
    OTHER_PREVENT_METHOD varchar(4000),
    PRESSURE_OPNION      varchar(4000),
    PRESSURE_OPNIONINS   varchar(4000),
    SIGN                 varchar(400),
    SIGN_DATE            timestamp,
    HLB_OPNION           varchar(4000),
    SKIN                 varchar(400),
    REPORT_DEPT_NAME     varchar(400),
    REPORT_DEPT_ID       varchar(400),
    CANCEL_DATA          numeric(1) DEFAULT 0
);

-- 高危压力性损伤记录：卡号 高危压力性损伤记录+日期+序号（AUTO_ID），CANCEL_DATA 作废标志（'0'有效 1作废），EXAMINE_VERIFY 审核结果（3通过）及审核人、科室、时间、不通过原因
CREATE SEQUENCE SEQ_HIGH_RISK_PRESSURE_SORES;
CREATE TABLE HIGH_RISK_PRESSURE_SORES (
    AUTO_ID                    numeric PRIMARY KEY,
    CARD_NO                    varchar(50) UNIQUE,
    HOSPITAL_ID                varchar(400),
    REPORT_CARD_STATE          numeric,
    PAT_IN_HOS_CODE            varchar(400),
    PAT_SEX                    varchar(400),
    PAT_AGE                    varchar(400),
    REPORT_DATE                timestamp,
    REPORT_DEPT_NAME           varchar(400),
    REPORT_DEPT_ID             varchar(400),
    REPORT_USER_SYS_ID         varchar(400),
    PAT_DEPT_NAME              varchar(400),
    PAT_DEPT_ID                varchar(400),
    CANCEL_DATA                varchar(1) DEFAULT '0',
    LAST_UPDATE_DATE           timestamp,
    LAST_UPDATE_BY             varchar(400),
    REPORTER                   varchar(400),
    ISQUALIFIED                numeric,
    INOROUT_PAT                varchar(400),
    PAT_BED_CODE               varchar(400),
    PAT_NAME                   varchar(400),
    DIAGNOSE_NAME              varchar(4000),
    BRADON_SORE                varchar(400),
    PRESSURE_RANK              varchar(400),
    ESSENTIAL_CONDITION0       varchar(4000),
    ESSENTIAL_CONDITION1       varchar(4000),
    ESSENTIAL_CONDITION2       varchar(4000),
    ESSENTIAL_CONDITION3       varchar(4000),
    ESSENTIAL_CONDITION4       varchar(4000),
    ESSENTIAL_CONDITION5       varchar(4000),
    ESSENTIAL_CONDITION6       varchar(4000),
    ESSENTIAL_CONDITION7       varchar(4000),
    ESSENTIAL_CONDITION_OT     varchar(4000),
    ADD_CONDITION1             varchar(4000),
    ADD_CONDITION2             varchar(4000),
    ADD_CONDITION3             varchar(4000),
    ADD_CONDITION4             varchar(4000),
    ADD_CONDITION5             varchar(4000),
    ADD_CONDITION_OT           varchar(4000),
    IS_ACCORD                  varchar(400),
    ACCORD_NUM                 varchar(400),
    EXAMINE_NAME               varchar(400),
    EXAMINE_TIME               timestamp,
    HAVE_PRESSURE              varchar(400),
    NURSE_MEASURE              varchar(4000),
    NURSE_SIGNATURE            varchar(400),
    HEAD_NURSE_SIGNATURE       varchar(400),
    PAT_WHERE                  varchar(400),
    TO_DEPT1                   varchar(400),
    TO_DEPT2                   varchar(400),
    TO_DEPT3                   varchar(400),
    TO_DEPT4                   varchar(400),
    TO_DEPT5                   varchar(400),
    TO_OUT_HOS                 varchar(400),
    TO_DEATH                   varchar(400),
    CUT_LAPSE                  varchar(400),
    CUT_PART1                  varchar(400),
    CUT_PART2                  varchar(400),
    CUT_PART3                  varchar(400),
    CUT_PART4                  varchar(400),
    PAT_WHERE_TIME1            timestamp,
    PAT_WHERE_TIME2            timestamp,
    PAT_WHERE_TIME3            timestamp,
    PAT_WHERE_TIME4            timestamp,
    PAT_WHERE_TIME5            timestamp,
    PAT_WHERE_TIME6            timestamp,
    PAT_WHERE_TIME7            timestamp,
    CUT_TIME1                  timestamp,
    CUT_TIME2                  timestamp,
    CUT_TIME3                  timestamp,
    CUT_TIME4                  timestamp,
    CHARGE_PERSON_NAME         varchar(400),
    DIRECTOR_NAME              varchar(400),
    PRESSURE_ULCER_CONTENT     varchar(4000),
    IN_PAT_ID                  numeric,
    PAT_IN_HOS_ID              numeric,
    REMARK_IS_ACCORD           varchar(4000),
    REMARK_ISACCORD_OT         varchar(4000),
    EXAMINE_VERIFY             varchar(20),
    NOT_PASS_REASON            varchar(4000),
    EXAMINE_VERIFY_USER_SYS_ID varchar(20),
    EXAMINE_VERIFY_MAN         varchar(100),
    EXAMINE_VERIFY_DEPT        varchar(100),
    EXAMINE_VERIFY_TIME        timestamp
);

-- 院外带入压力性损伤报告卡：卡号 OutHosPressureReport+日期+序号（AUTO_ID），CANCEL_DATA 作废标志（'0'有效 1作废），EXAMINE_VERIFY 审核结果（3通过）及审核人、科室、时间、不通过原因
CREATE SEQUENCE SEQ_OUT_HOS_PRESSURE_REPORT;
CREATE TABLE OUT_HOS_PRESSURE_REPORT (
    AUTO_ID                    numeric PRIMARY KEY,
    CARD_NO                    varchar(50) UNIQUE,
    HOSPITAL_ID                varchar(400),
    REPORT_CARD_STATE          numeric,
    PAT_IN_HOS_CODE            varchar(400),
    PAT_SEX                    varchar(400),
    PAT_AGE                    varchar(400),
    REPORT_DATE                timestamp,
    REPORT_DEPT_NAME           varchar(400),
    REPORT_DEPT_ID             varchar(400),
    REPORT_USER_SYS_ID         varchar(400),
    PAT_DEPT_NAME              varchar(400),
    PAT_DEPT_ID                varchar(400),
    CANCEL_DATA                varchar(1) DEFAULT '0',
    LAST_UPDATE_DATE           timestamp,
    LAST_UPDATE_BY             varchar(400),
    REPORTER                   varchar(400),
    ISQUALIFIED                numeric,
    INOROUT_PAT                varchar(400),
    PAT_BED_CODE               varchar(400),
    PAT_NAME                   varchar(400),
    DIAGNOSE_NAME              varchar(4000),
    BRADON_SORE                varchar(400),
    PRESSURE_RANK              varchar(400),
    PAT_STATUS                 varchar(400),
    PAT_STATUS_OT              varchar(400),
    PRESSURE_SOURCE            varchar(400),
    OUT_HOS_SOURCE             varchar(400),
    OUT_HOS_SOURCE_OT          varchar(400),
    IN_HOS_SOURCE              varchar(400),
    IN_HOS_SOURCE_ADDR         varchar(4000),
    HAPPEN_TIME                timestamp,
    PRESSURE_PLACE1            varchar(400),
    PRESSURE_PLACE2            varchar(400),
    PRESSURE_PLACE3            varchar(400),
    PRESSURE_PLACE4            varchar(400),
    PRESSURE_CLASS1            varchar(400),
    PRESSURE_CLASS2            varchar(400),
    PRESSURE_CLASS3            varchar(400),
    PRESSURE_CLASS4            varchar(400),
    PRESSURE_CLASS5            varchar(400),
    PRESSURE_WOUND1            varchar(400),
    PRESSURE_WOUND2            varchar(400),
    PRESSURE_WOUND3            varchar(400),
    PRESSURE_WOUND4            varchar(400),
    PRESSURE_WOUND5            varchar(400),
    PRESSURE_AREA1_1           varchar(400),
    PRESSURE_AREA1_2           varchar(400),
    PRESSURE_AREA1_3           varchar(400),
    PRESSURE_AREA2_1           varchar(400),
    PRESSURE_AREA2_2           varchar(400),
    PRESSURE_AREA2_3           varchar(400),
    PRESSURE_AREA3_1           varchar(400),
    PRESSURE_AREA3_2           varchar(400),
    PRESSURE_AREA3_3           varchar(400),
    PRESSURE_AREA4_1           varchar(400),
    PRESSURE_AREA4_2           varchar(400),
    PRESSURE_AREA4_3           varchar(400),
    PRESSURE_AREA5_1           varchar(400),
    PRESSURE_AREA5_2           varchar(400),
    PRESSURE_AREA5_3           varchar(400),
    PRESSURE_STATUS_OT         varchar(400),
    FAMILY_NAME                varchar(400),
    RELATIONSHIP               varchar(400),
    PAT_DATE                   timestamp,
    DIRECTOR_DATE              timestamp,
    TRACE_RECORD               varchar(4000),
    NURSE_MEASURE              varchar(4000),
    NURSE_SIGNATURE            varchar(400),
    HEAD_NURSE_SIGNATURE       varchar(400),
    PAT_WHERE                  varchar(400),
    TO_DEPT1                   varchar(400),
    TO_DEPT2                   varchar(400),
    TO_DEPT3                   varchar(400),
    TO_DEPT4                   varchar(400),
    TO_DEPT5                   varchar(400),
    TO_OUT_HOS                 varchar(400),
    TO_DEATH                   varchar(400),
    CUT_LAPSE                  varchar(400),
    CUT_PART1                  varchar(400),
    CUT_PART2                  varchar(400),
    CUT_PART3                  varchar(400),
    CUT_PART4                  varchar(400),
    PAT_WHERE_TIME1            timestamp,
    PAT_WHERE_TIME2            timestamp,
    PAT_WHERE_TIME3            timestamp,
    PAT_WHERE_TIME4            timestamp,
    PAT_WHERE_TIME5            timestamp,
    PAT_WHERE_TIME6            timestamp,
    PAT_WHERE_TIME7            timestamp,
    CUT_TIME1                  timestamp,
    CUT_TIME2                  timestamp,
    CUT_TIME3                  timestamp,
    CUT_TIME4                  timestamp,
    CHARGE_PERSON_NAME         varchar(400),
    DIRECTOR_NAME              varchar(400),
    CHANGE_DEPT_NAME           varchar(400),
    CHANGE_DEPT                varchar(400),
    OT_PRESSURE_WOUND1         varchar(4000),
    OT_PRESSURE_WOUND2         varchar(4000),
    OT_PRESSURE_WOUND3         varchar(4000),
    OT_PRESSURE_WOUND4         varchar(4000),
    OT_PRESSURE_WOUND5         varchar(4000),
    IN_PAT_ID                  numeric,
    PAT_IN_HOS_ID              numeric,
    EXAMINE_VERIFY             varchar(20),
    NOT_PASS_REASON            varchar(4000),
    EXAMINE_VERIFY_USER_SYS_ID varchar(20),
    EXAMINE_VERIFY_MAN         varchar(100),
    EXAMINE_VERIFY_DEPT        varchar(100),
    EXAMINE_VERIFY_TIME        timestamp
);

-- 灼烫事件报告：卡号 灼烫事件报告+日期+序号（CARD_ID）
CREATE SEQUENCE SEQ_BORN_OR_SCALD_EVENT;
CREATE TABLE BORN_OR_SCALD_EVENT (
    CARD_ID                  numeric PRIMARY KEY,
    CARD_NO                  varchar(50) UNIQUE,
    HIGH_DANGER_PERSON       varchar(400),
    OTHER_HIGH_DANGER_PERSON varchar(4000),
    PAT_AWAREN_BEFORE        varchar(400),
    PAT_AWAREN               varchar(400),
    SELF_ABILITY_BEFORE      varchar(400),
    SELF_ABILITY             varchar(400),
    BURN_PLACE               varchar(400),
    OTHER_BURN_PLACE         varchar(4000),
    HEAT_SOURCE              varchar(400),
    OTHER_HEAT_SOURCE        varchar(4000),
    BORN_DEAL                varchar(4000),
    OTHER_BORN_DEAL          varchar(4000),
    HAVECOMPANY              varchar(400),
    INFLUNCE_TODAY           varchar(400),
    OTHER_INFLUNCE_TODAY     varchar(4000)
);

-- 灼烫事件的烫伤部位，按 CARD_NO 属于一张灼烫事件报告
CREATE SEQUENCE SEQ_BORN_OR_SCALD_EVENT_PART;
CREATE TABLE BORN_OR_SCALD_EVENT_PART (
    PART_ID     numeric DEFAULT nextval('SEQ_BORN_OR_SCALD_EVENT_PART') PRIMARY KEY,
    CARD_NO     varchar(50),
    INJURY_PART varchar(400),
    INJURY_AREA varchar(400),
    ZZ_INJURY   varchar(400),
    PART_SHOW   varchar(400),
    BORN_LEVEL  varchar(400)
);
CREATE INDEX BORN_OR_SCALD_EVENT_PART_CARD_NO ON BORN_OR_SCALD_EVENT_PART (CARD_NO);

-- 置管滑脱事件报告：卡号 置管滑脱事件报告+日期+序号（CARD_ID）
CREATE SEQUENCE SEQ_PY_CATHETER_SLIPPAGE;
CREATE TABLE PY_CATHETER_SLIPPAGE (
    CARD_ID               numeric PRIMARY KEY,
    CARD_NO               varchar(50) UNIQUE,
    CATHETERTYPE          varchar(400),
    CATHETER              varchar(400),
    OTHER_CATHETER        varchar(4000),
    PUT_SLIPEDATE         timestamp,
    CATHETER_DANGER_ANALY varchar(4000),
    ISOPER                varchar(400),
    OPER_NAME             varchar(400),
    OPER_DATE             timestamp,
    REPUT                 varchar(400),
    RE_PUTDATE            timestamp,
    SECOND                varchar(400),
    AWAREN                varchar(400),
    SELFAB                varchar(400),
    PAT_STATE             varchar(400),
    OTHER_PAT_STATE       varchar(4000),
    BOUND                 varchar(400),
    COMPANY               varchar(400),
    PAT_QUIET             varchar(400),
    SCORE_TOOL            varchar(400),
    SCORE                 varchar(400),
    MAIN_REASON           varchar(4000),
    OTHER_REASON          varchar(4000),
    METHOD                varchar(4000),
    OTHER_METHOD          varchar(4000),
    TOGETHER_ILL          varchar(400),
    BLOOD                 varchar(400),
    OTHER_ILL             varchar(4000),
    DEAL_CATHETER         varchar(4000),
    DRUG                  varchar(400),
    RIS                   varchar(400),
    OTHER_DEAL_CATHETER   varchar(4000)
);
-- 导管评分表（压力性皮肤损伤登记表页面取用）：SCORE_ITEM 评分项目，SCORE_CONTENT 评分标准，SCORE 分值
CREATE TABLE CATHETER_SCORE_DICT (SCORE_ID numeric DEFAULT nextval('SEQ_DICT') PRIMARY KEY, SCORE_ITEM varchar(100), SCORE_CONTENT varchar(400), SCORE numeric, ORDER_NO numeric, FLAG_INVALID numeric(1) DEFAULT 0);

-- 院外不良事件、门诊读卡器的卡

-- 院外不良事件报告卡：卡号 CARD_NO，流水号 CARD_ID，状态列 REPORT_STATE，CANCEL_DATA 1为已作废
CREATE SEQUENCE SEQ_OUT_ADVERSE_EVENT;
CREATE TABLE OUT_ADVERSE_EVENT (
    CARD_ID           numeric PRIMARY KEY,
    CARD_NO           varchar(30) UNIQUE,
    REPORT_STATE      numeric,
    CANCEL_DATA       numeric(1) DEFAULT 0,
    EVENT_NAME        varchar(200),
    EVENT_DATE        timestamp,
    EVENT_PLACE_NAME  varchar(200),
    BAD_RESULT        varchar(50),
    BAD_RESULT_OTHER  varchar(200),
    EVENT_PASS        varchar(4000),
    REPORTER          varchar(50),
    REPORTER_PHONE    varchar(50),
    REPORTER_ADDRESS  varchar(200),
    REPORT_DATE       timestamp,
    CREAT_DATE        timestamp,
    LAST_UPDATE_DATE  timestamp,
    LAST_UPDATE_BY    varchar(50)
);

-- 门诊读卡器的卡：CARD_STATUS 0正常 1锁定 2作废 3已退卡；锁定时记锁定人和工作站
CREATE TABLE OUT_CARDS (
    OUT_CARD_ID          numeric PRIMARY KEY,
    OUT_CARD_NO          varchar(30),
    CARD_TYPE            numeric,
    CARD_STATUS          numeric DEFAULT 0,
    SIGN_BANK_CARD_CODE  varchar(50),
    LOCK_OPERATOR_ID     varchar(20),
    LOCK_WORKSTATION_ID  numeric
);

-- 门诊读卡器卡的操作记录：LOG_TYPE 1锁定卡 2作废 3退卡
CREATE SEQUENCE SEQ_OUT_CARDS_LOG;
CREATE TABLE OUT_CARDS_LOG (
    CARD_LOG_ID          numeric PRIMARY KEY,
    CREATE_TIME          timestamp,
    OUT_CARD_ID          numeric,
    OUT_CARD_NO          varchar(30),
    OPERATOR_ID          varchar(20),
    OPERATOR_DEPT_ID     varchar(20),
    LOG_TYPE             numeric,
    OLD_CARD_TYPE        numeric,
    CARD_STATUS          numeric,
    OLD_CARD_STATUS      numeric,
    OLD_OUT_CARD_NO      varchar(30),
    SIGN_BANK_CARD_CODE  varchar(50)
);

-- 消息类别：MESSAGE_RECORD.MESSAGE_CLASS_ID 的取值，编号由程序给定
CREATE TABLE MESSAGE_CLASS (
    MESSAGE_CLASS_ID    numeric PRIMARY KEY,
    MESSAGE_CLASS_NAME  varchar(200)
);

-- 智能抓取的事件种类：IDENTIFICATION 种类编号
CREATE TABLE INTELLIGENT_CAPTURE_EVENT_TYPE (
    IDENTIFICATION  varchar(20) PRIMARY KEY,
    TYPE_NAME       varchar(100),
    ORDER_NO        numeric
);
-- 智能抓取的事件：抓取程序从 HIS 写入（本项目之外）；INSTER_DATE 抓取时间，IS_REPORT_YES 1 已上报（CARD_NO 为上报的卡片）、0 未上报
CREATE SEQUENCE SEQ_INTELLIGENT_CAPTURE_EVENT;
CREATE TABLE INTELLIGENT_CAPTURE_EVENT (
    AUTO_ID          numeric DEFAULT nextval('SEQ_INTELLIGENT_CAPTURE_EVENT') PRIMARY KEY,
    IDENTIFICATION   varchar(20),
    PAT_IN_HOS_ID    varchar(50),
    PAT_NAME         varchar(50),
    DEPT_ID          varchar(20),
    DEPT_NAME        varchar(100),
    CAPTURE_CONTENT  varchar(4000),
    INSTER_DATE      timestamp,
    IS_REPORT_YES    numeric(1) DEFAULT 0,
    CARD_NO          varchar(50)
);
CREATE INDEX INTELLIGENT_CAPTURE_EVENT_DATE ON INTELLIGENT_CAPTURE_EVENT (INSTER_DATE);
