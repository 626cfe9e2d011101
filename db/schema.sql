-- ZYAERS 数据库结构（PostgreSQL 代替 Oracle）
-- 配置表在 ZYXT 模式下；Oracle 有而 PostgreSQL 没有（或含义不同）的函数在此定义一次

CREATE SCHEMA IF NOT EXISTS ZYXT;

-- to_date 在 Oracle 中保留时分秒
CREATE OR REPLACE FUNCTION public.to_date(text, text) RETURNS timestamp AS
$$ SELECT to_timestamp($1, $2)::timestamp $$ LANGUAGE sql IMMUTABLE;

CREATE OR REPLACE FUNCTION nvl(anyelement, anyelement) RETURNS anyelement AS
$$ SELECT coalesce($1, $2) $$ LANGUAGE sql IMMUTABLE;

CREATE OR REPLACE FUNCTION instr(text, text) RETURNS integer AS
$$ SELECT strpos($1, $2) $$ LANGUAGE sql IMMUTABLE;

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
CREATE TABLE HIS.DEVICE_DICT (DEVICE_CODE varchar(20) PRIMARY KEY, DEVICE_NAME varchar(200), DEVICE_SPEC varchar(100), FIRM_NAME varchar(200), INPUT_CODE varchar(50));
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
