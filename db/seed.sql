-- 新站点启动所需的最少数据

-- HIS 公共：医院、科室、用户、系统用户、角色、系统
INSERT INTO HOSPITALS (HOSPITALID, HOSPITALNAME, HOSPITALCODE, INPUT_CODE) VALUES ('1', '人民医院', '1', 'RMYY');
INSERT INTO DEPARTMENT (DEPTID, DEPTNAME, HOSPITALID, INPUT_CODE, DEPT_CLASS_ID, FLAG_INVALID, FLAG_REGEDIT) VALUES
    ('1001', '信息科', '1', 'XXK', 4, 0, 0),
    ('1002', '护理部', '1', 'HLB', 4, 0, 0),
    ('1003', '内科', '1', 'NK', 2, 0, 1);
INSERT INTO ROLE (ROLEID, ROLENAME, ROLEGROUPID, ACCEPT_ROLE) VALUES (10, '管理员', 0, 0);
-- 密码 123456（大写MD5）
INSERT INTO USERS (USERID, USERCODE, USERNAME, PASSWORD, INPUT_CODE) VALUES ('1', 'admin', '管理员', 'E10ADC3949BA59ABBE56E057F20F883E', 'GLY');
INSERT INTO SYSTEM_USER (USERSYSID, USERID, DEPTID, ROLEID) VALUES ('1', '1', '1001', 10);
-- Web.config appSettings SystemID = 1
INSERT INTO SYSTEMS (SYSID, SYSNAME, SYSVERSION, STARTTIME, ISSHOW, ORDERNO, SYS_INDEX) VALUES (1, '医疗不良事件上报系统', '1.0.0.0', to_date('2018-03-13', 'yyyy-mm-dd'), 1, 1, '/WebIndex.aspx');
INSERT INTO ROLE_SYSTEM (ROLESYSID, ROLEID, SYSID) VALUES (1, 10, 1);

-- 登录、用户、角色、权限、版本
INSERT INTO POPEDOM (POPEDOMID, SYSID, PARENTID, POPEDOMNAME, URL, IMG, ISFAST, POPEDOMTYPE, ORDERNO) VALUES
    (1, 1, 0, '首页', '/WebIndex.aspx', 'home.gif', 1, 1, 1),
    (2, 1, 0, '系统维护', NULL, 'setting.gif', 0, 1, 2),
    (3, 1, 2, '版本发布', NULL, 'version.gif', 1, 1, 1);
INSERT INTO ROLE_SYS_POPEDOM (ROLESYSID, POPEDOMID) VALUES (1, 1), (1, 2), (1, 3);
-- 关闭系统时提示确认
INSERT INTO ZYXT.SYSCONFIG_DRUG (CONFIG_NAME, CONFIG_VALUE, CONFIG_MEMO) VALUES ('SystemCloseConfirm', '1', '关闭系统时提示确认：1是 0否');
-- 卡号加密：CardNoEncryptFunctions 空或1为通用算法，101为 CYVEMEX 算法
INSERT INTO ZYXT.SYSCONFIG_MZSK (CONFIG_NAME, CONFIG_VALUE, CONFIG_MEMO) VALUES ('CardNoEncryptConfig',
    '<root><CardNoEncryptFunctions>1</CardNoEncryptFunctions><OrganCode>1</OrganCode><ShortTitleCode>RMYY</ShortTitleCode><ShowCardNoLength>9</ShowCardNoLength><CardNoEncryptLength>30</CardNoEncryptLength></root>',
    '卡号加密配置');

-- 配置页面：XML配置、菜单、表单设计、字典
-- 基础配置（新站点：进行身份、时效、来源和令牌验证，医疗医技分开、器械卫材分开，旧版药品/器械卡片，不发消息、不连外部平台，各卡片不经科室审核直接上报）
INSERT INTO SYSCONFIG_PAGE (CONFIG_NAME, CONFIG_VALUE, CONFIG_MEMO) VALUES ('BasisConfig', '<root>
<lsassExe>1</lsassExe><newHisServerIp>127.0.0.1</newHisServerIp>
<FlowVersion>1</FlowVersion><GpExamine>0</GpExamine><NurseTypeProcess>1</NurseTypeProcess><AnalySisAll>1</AnalySisAll><HLBBCNZ>0</HLBBCNZ>
<MedicalAndNurseType>1</MedicalAndNurseType><SusType>1</SusType><WebDrugBadActionType>1</WebDrugBadActionType><WebSusMedInsBadType>1</WebSusMedInsBadType>
<SendMessage>0</SendMessage><SendMessageToOa>0</SendMessageToOa><SendMessageToZYHIMS>0</SendMessageToZYHIMS>
<isOpenDZK>0</isOpenDZK><DZKJKurl>http://127.0.0.1:8080/stubs/DzkService.asmx</DZKJKurl><isOpenYX>0</isOpenYX><YXJKurl>http://127.0.0.1:8080/stubs/YxService.asmx</YXJKurl><isOpenWJZ>0</isOpenWJZ><JKUrl>http://127.0.0.1:8080/stubs/WjzService.asmx</JKUrl>
<MeRadio>1</MeRadio><MeDeptId/><MeDirector>1</MeDirector><TechnicianRadio>1</TechnicianRadio><TeDeptId/><TeDirector>1</TeDirector>
<NeRadio>1</NeRadio><NeDeptId/><NeDirector>1</NeDirector><CEERadio>1</CEERadio><CeeDeptId/><CEEDirector>1</CEEDirector>
<MDERadio>1</MDERadio><MdeDeptId/><MDEDirector>1</MDEDirector><ALRadio>1</ALRadio><AlDeptId/><ALDirector>1</ALDirector>
<PSRadio>1</PSRadio><PsDeptId/><PSDirector>1</PSDirector><OIERadio>1</OIERadio><OIEDeptId/><OIEDirector>1</OIEDirector>
<SMRadio>1</SMRadio><SmDeptId/><SMDirector>1</SMDirector><EsRadio>1</EsRadio><EsDeptId/><EsDirector>1</EsDirector>
<DERadio>1</DERadio><DeDeptId/><DEDirector>1</DEDirector><TfRadio>1</TfRadio><TfDeptId/><TfDeptIds/><TfDirector>1</TfDirector>
<MZRadio>1</MZRadio><MZDeptId/><MZDirector>1</MZDirector><CMRadio>1</CMRadio><CMDeptId/><CMDirector>1</CMDirector>
<CLERadio>1</CLERadio><CLEDeptId/><CLEDirector>1</CLEDirector>
</root>', '基础配置');
-- 安全控制：参数中的特殊字符、不做特殊字符检查的页面（表单设计提交HTML）、允许的来源地址
INSERT INTO SYSCONFIG_PAGE (CONFIG_NAME, CONFIG_VALUE, CONFIG_MEMO) VALUES ('SecureContrl', '<root>
<SpecialChars>&lt;script,javascript:,onerror=,onload=</SpecialChars><SpecialUrls>ConfigPageAjax.aspx</SpecialUrls><CheckCsrfIps>127.0.0.1</CheckCsrfIps>
</root>', '安全控制');
-- 短信平台：openSendMessage 为1时不发送
INSERT INTO SYSCONFIG_PAGE (CONFIG_NAME, CONFIG_VALUE, CONFIG_MEMO) VALUES ('GetPassWord', '<root>
<userId/><userPsd/><openSendMessage>1</openSendMessage><eventLevel/>
</root>', '短信平台');
-- HIS平台：开启时效性检查，12小时过期
INSERT INTO ZYXT.SYSCONFIG_DRUG (CONFIG_NAME, CONFIG_VALUE, CONFIG_MEMO) VALUES
    ('StrongSecurityCheckNew', '1', '1进行时效性验证'),
    ('StrongSecurityCheckTime', '12', '时效（小时）');
-- 上报菜单：医技、旧版药品及器械菜单随基础配置显示
INSERT INTO MENU_LIST (MENU_CODE, PAREN_TMENU_ID, MENU_TITLE, MENU_URL, IMAGE, MENU_FLAG) VALUES
    (1001, 0, '不良事件', NULL, 'shijian', '1'),
    (1001001, 1001, '事件上报', NULL, 'shangbao', '1'),
    (1001001001, 1001001, '医疗不良事件', 'MedicalNurseEvent/MedicalNurseEvent.aspx', NULL, '1'),
    (1001001002, 1001001, '医技不良事件', 'MedicalNurseEvent/TechnicianEvent.aspx', NULL, '1'),
    (1001001003, 1001001, '药品不良反应/事件', 'DrugBadAction/DrugBadAction.aspx', NULL, '1'),
    (1001001004, 1001001, '药品不良反应/事件', 'DrugBadActionNew/DrugBadActionNew.aspx', NULL, '0'),
    (1001001005, 1001001, '可疑医疗器械不良事件', 'SusMedInsBadEvt/SusMedInsBadEvt.aspx', NULL, '1'),
    (1001001006, 1001001, '可疑医疗器械不良事件', 'SusMedInsBadEvtNew/SusMedInsBadEvtNew.aspx?pageName=SM', NULL, '0'),
    (1001001007, 1001001, '医疗卫材不良事件', 'SusMedInsBadEvtNew/SusMedInsBadEvtNew.aspx?pageName=ES', NULL, '0');
-- 表单字典
INSERT INTO DICTIONARY_TYPE (TYPE_ID, TYPE_CODE, TYPE_NAME) VALUES (1, 'YesNo', '是否');
INSERT INTO DICTIONARY_ITEM (ITEM_ID, TYPE_ID, ITEM_CODE, ITEM_NAME, SORT_NO) VALUES
    (1, 1, '1', '是', 1),
    (2, 1, '0', '否', 2);

-- 基础数据字典：卡片填写时选用的字典（树形字典的编号小于 1000，SEQ_DICT 从 1000 起）
INSERT INTO PROFESSION_DICT (PROFESSION_NAME, INPUT_CODE, FULL_CODE, ORDER_NO) VALUES
    ('医生', 'YS', 'YISHENG', 1), ('护士', 'HS', 'HUSHI', 2), ('医技人员', 'YJRY', 'YIJIRENYUAN', 3), ('药师', 'YS', 'YAOSHI', 4), ('行政后勤', 'XZHQ', 'XINGZHENGHOUQIN', 5);
INSERT INTO EVENT_PLACE_DICT (PLACE_ID, PLACE_NAME, PARANT_ID, ORDER_NO) VALUES
    (1, '病区', 0, 1), (2, '门急诊', 0, 2), (3, '医技科室', 0, 3), (11, '病房', 1, 1), (12, '走廊', 1, 2), (13, '卫生间', 1, 3), (21, '门诊', 2, 1), (22, '急诊', 2, 2);
INSERT INTO EVENT_PAT_STATE_DICT (PAT_STATE_ID, PAT_STATE_NAME, PARENT_ID, ORDER_NO) VALUES
    (1, '意识状态', 0, 1), (2, '活动能力', 0, 2), (11, '清醒', 1, 1), (12, '嗜睡', 1, 2), (13, '昏迷', 1, 3), (21, '自主活动', 2, 1), (22, '卧床', 2, 2);
INSERT INTO EVENT_GRATE_DICT (GRATE_ID, GRATE_TITLE_NAME, GRATE_CONTENT, PARENT_ID, ORDER_NO, IS_SHOW_REMARK, TIME_LIMIT) VALUES
    (1, 'Ⅰ级事件', '警告事件：非预期的死亡或永久性功能丧失', 0, 1, '0', 2),
    (2, 'Ⅱ级事件', '不良后果事件：造成患者机体与功能损害', 0, 2, '0', 24),
    (3, 'Ⅲ级事件', '未造成后果事件：虽有错误事实，但未造成损害', 0, 3, '0', 48),
    (4, 'Ⅳ级事件', '隐患事件：错误在发生到患者之前被发现', 0, 4, '0', 72),
    (21, '轻度损害', '需要额外的观察或轻微处理', 2, 1, '0', 24),
    (22, '重度损害', '需要积极处理或延长住院时间', 2, 2, '0', 24);
INSERT INTO EVENT_CASE_DICT (CASE_ID, CASE_NAME, PARENT_ID, ORDER_NO) VALUES
    (1, '人员因素', 0, 1), (2, '设备因素', 0, 2), (3, '环境因素', 0, 3), (11, '未执行查对制度', 1, 1), (12, '技术不熟练', 1, 2);
INSERT INTO CARD_TYPE_DICT (CARD_TYPE_ID, CARD_TYPE_NAME, PARENT_ID, FIRST_PAGE_ORDER) VALUES
    (1, '医疗不良事件', 0, 1), (2, '护理不良事件', 0, 2), (8, '医疗器械不良事件', 0, NULL), (9, '用药错误事件', 0, NULL), (11, '医技不良事件', 0, NULL),
    (21, '跌倒/坠床', 2, NULL), (22, '压力性损伤', 2, NULL), (23, '非计划拔管', 2, NULL);
INSERT INTO EVENT_TYPE_DICT (TYPE_ID, TYPE_NAME, PARENT_ID, ORDER_NO, CARD_TYPE_ID) VALUES
    (1, '诊疗事件', 0, 1, 1), (2, '手术事件', 0, 2, 1), (3, '医患沟通事件', 0, 3, 1), (11, '误诊误治', 1, 1, 1),
    (4, '跌倒/坠床', 0, 1, 2), (5, '给药错误', 0, 2, 2), (6, '管路滑脱', 0, 3, 2), (7, '检查报告错误', 0, 1, 11);
INSERT INTO HOSPITAL_PROFESSION_DICT (HOSPITAL_PROFESSION_ID, HOSPITAL_PROFESSION_NAME, PARENT_ID, ORDER_NO) VALUES
    (1, '医师', 0, 1), (2, '护士', 0, 2), (11, '主任医师', 1, 1), (12, '主治医师', 1, 2), (13, '住院医师', 1, 3), (21, '护士长', 2, 1), (22, '责任护士', 2, 2);
INSERT INTO ALOGISTICS_EVENT_TYPE (TYPE_ID, TYPE_NAME, PARENT_ID, EVENT_KIND, ORDER_NO) VALUES
    (1, '水电故障', 0, 1, 1), (2, '设施损坏', 0, 1, 2), (3, '安全保卫', 0, 2, 1), (4, '消防安全', 0, 2, 2), (31, '盗窃', 3, 2, 1), (32, '打架斗殴', 3, 2, 2);
INSERT INTO BASIS_DICT (DICTIONARY_ID, PARENT_ID, DICTIONARY_NAME, DICTIONARY_VALUE) VALUES
    (1, 0, '高危因素', 'GWYS'), (11, 1, '年龄≥65岁', '1'), (12, 1, '意识障碍', '2'), (2, 0, '伤害程度', 'SHCD'), (21, 2, '无伤害', '0'), (22, 2, '轻度伤害', '1');
INSERT INTO EVENT_ENVIRONMENT_STATE_DICT (STATE_NAME, ORDER_NO) VALUES ('光线充足', 1), ('地面湿滑', 2), ('有障碍物', 3);
INSERT INTO CATHETER_NAME_DICT (CATHETER_NAME, CATHETER_TYPE, ORDER_NO) VALUES ('胃管', '1', 1), ('导尿管', '1', 2), ('气管插管', '2', 3), ('中心静脉导管', '2', 4);
INSERT INTO BANCI_DICT (BANCI_NAME, ORDER_NO) VALUES ('白班', 1), ('小夜班', 2), ('大夜班', 3);
INSERT INTO PRESSURE_SITE_DICT (SITE_NAME, SITE_ORDERNO) VALUES ('骶尾部', 1), ('足跟', 2), ('髋部', 3), ('枕部', 4);
INSERT INTO NURSING_MANAGEMENT_DICT (NURSING_NAME, NURSING_ORDERNO, TYPE) VALUES
    ('定时翻身', 1, '1'), ('使用减压床垫', 2, '1'), ('营养支持', 3, '1'), ('病情危重', 1, '2'), ('长期卧床', 2, '2');
INSERT INTO WORK_AGE_DICT (WORK_AGE_NAME, WORK_AGE_ORDERNO, WORK_AGE_TYPE) VALUES ('1年以下', 1, '1'), ('1-5年', 2, '1'), ('5-10年', 3, '1'), ('10年以上', 4, '1');
INSERT INTO PERSON_POSITION_DICT (POSITION_NAME, ORDER_NO) VALUES ('科主任', 1), ('护士长', 2), ('医师', 3), ('护士', 4);
INSERT INTO PERSON_STATE_DICT (PERSON_STATE_NAME, ORDER_NO) VALUES ('在岗', 1), ('轮转', 2), ('进修', 3), ('实习', 4);
INSERT INTO PROCESS_RESULT_DICT (RESULT_NAME) VALUES ('已整改'), ('整改中'), ('无需处理');
INSERT INTO BLOOD_PREPARATION_NAME_DICT (BLOOD_NAME, INPUT_CODE, ORDER_NO) VALUES ('悬浮红细胞', 'XFHXB', 1), ('新鲜冰冻血浆', 'XXBDXJ', 2), ('机采血小板', 'JCXXB', 3);
INSERT INTO ADVERSE_EVENT_DICT (ADVERSE_EVENT_NAME, INPUT_CODE, ORDER_NO) VALUES ('医疗事件', 'YLSJ', 1), ('护理事件', 'HLSJ', 2), ('药品事件', 'YPSJ', 3);
INSERT INTO ADVERSE_EVENT_DEFIND (ADVERSE_EVENT_NAME, ADVERSE_EVENT_TYPE, ORDER_NO) VALUES
    ('医疗不良事件', '1', 1), ('医疗纠纷', '1', 2), ('护理不良事件', '2', 1), ('后勤不良事件', '3', 1), ('公共安全事件', '4', 1);
INSERT INTO UNPASS_REASON_DICT (UNPASS_REASON_NAME) VALUES ('填写内容不完整'), ('事件级别不准确'), ('不属于不良事件');
INSERT INTO PROCESSING_IDEA (IDEA_NAME, PROCESS_IDEA_TEXT, USE_STATE) VALUES ('同意', '情况属实，同意上报。', '1'), ('退回', '内容不完整，请补充后重新上报。', '1');
INSERT INTO DICT_EXPOSED_TRACE (DISEASE_TYPE, CONTACT_DAYS, SHOW_TABS) VALUES ('乙肝', 180, '1,2,3'), ('艾滋病', 365, '1,2,3,4');

-- HIS 字典：民族（GB 3304）、国家、省份（GB/T 2260）、省会城市、籍贯（按省）、费别、病人职业（GB/T 6565）
INSERT INTO NATION (NATIONID, NATIONNAME, INPUT_CODE) VALUES
    (1, '汉族', 'HZ'), (2, '蒙古族', 'MGZ'), (3, '回族', 'HZ'), (4, '藏族', 'ZZ'), (5, '维吾尔族', 'WWEZ'), (6, '苗族', 'MZ'),
    (7, '彝族', 'YZ'), (8, '壮族', 'ZZ'), (9, '布依族', 'BYZ'), (10, '朝鲜族', 'CXZ'), (11, '满族', 'MZ'), (12, '侗族', 'DZ'),
    (13, '瑶族', 'YZ'), (14, '白族', 'BZ'), (15, '土家族', 'TJZ'), (16, '哈尼族', 'HNZ'), (17, '哈萨克族', 'HSKZ'), (18, '傣族', 'DZ'),
    (19, '黎族', 'LZ'), (20, '傈僳族', 'LSZ'), (21, '佤族', 'WZ'), (22, '畲族', 'SZ'), (23, '高山族', 'GSZ'), (24, '拉祜族', 'LHZ'),
    (25, '水族', 'SZ'), (26, '东乡族', 'DXZ'), (27, '纳西族', 'NXZ'), (28, '景颇族', 'JPZ'), (29, '柯尔克孜族', 'KEKZZ'), (30, '土族', 'TZ'),
    (31, '达斡尔族', 'DWEZ'), (32, '仫佬族', 'MLZ'), (33, '羌族', 'QZ'), (34, '布朗族', 'BLZ'), (35, '撒拉族', 'SLZ'), (36, '毛南族', 'MNZ'),
    (37, '仡佬族', 'GLZ'), (38, '锡伯族', 'XBZ'), (39, '阿昌族', 'ACZ'), (40, '普米族', 'PMZ'), (41, '塔吉克族', 'TJKZ'), (42, '怒族', 'NZ'),
    (43, '乌孜别克族', 'WZBKZ'), (44, '俄罗斯族', 'ELSZ'), (45, '鄂温克族', 'EWKZ'), (46, '德昂族', 'DAZ'), (47, '保安族', 'BAZ'), (48, '裕固族', 'YGZ'),
    (49, '京族', 'JZ'), (50, '塔塔尔族', 'TTEZ'), (51, '独龙族', 'DLZ'), (52, '鄂伦春族', 'ELCZ'), (53, '赫哲族', 'HZZ'), (54, '门巴族', 'MBZ'),
    (55, '珞巴族', 'LBZ'), (56, '基诺族', 'JNZ');
INSERT INTO COUNTRY (COUNTRYID, COUNTRYNAME, INPUT_CODE) VALUES
    (156, '中国', 'ZG'), (840, '美国', 'MG'), (392, '日本', 'RB'), (410, '韩国', 'HG'), (643, '俄罗斯', 'ELS'), (826, '英国', 'YG'),
    (250, '法国', 'FG'), (276, '德国', 'DG'), (124, '加拿大', 'JND'), (36, '澳大利亚', 'ADLY'), (702, '新加坡', 'XJP');
INSERT INTO PROVINCES (PROVINCEID, PROVINCENAME, INPUT_CODE) VALUES
    (11, '北京市', 'BJS'), (12, '天津市', 'TJS'), (13, '河北省', 'HBS'), (14, '山西省', 'SXS'), (15, '内蒙古自治区', 'NMGZZQ'),
    (21, '辽宁省', 'LNS'), (22, '吉林省', 'JLS'), (23, '黑龙江省', 'HLJS'), (31, '上海市', 'SHS'), (32, '江苏省', 'JSS'),
    (33, '浙江省', 'ZJS'), (34, '安徽省', 'AHS'), (35, '福建省', 'FJS'), (36, '江西省', 'JXS'), (37, '山东省', 'SDS'),
    (41, '河南省', 'HNS'), (42, '湖北省', 'HBS'), (43, '湖南省', 'HNS'), (44, '广东省', 'GDS'), (45, '广西壮族自治区', 'GXZZZZQ'),
    (46, '海南省', 'HNS'), (50, '重庆市', 'CQS'), (51, '四川省', 'SCS'), (52, '贵州省', 'GZS'), (53, '云南省', 'YNS'),
    (54, '西藏自治区', 'XZZZQ'), (61, '陕西省', 'SXS'), (62, '甘肃省', 'GSS'), (63, '青海省', 'QHS'), (64, '宁夏回族自治区', 'NXHZZZQ'),
    (65, '新疆维吾尔自治区', 'XJWWEZZQ'), (71, '台湾省', 'TWS'), (81, '香港特别行政区', 'XGTBXZQ'), (82, '澳门特别行政区', 'AMTBXZQ');
INSERT INTO CITY (CITYID, CITYNAME, INPUT_CODE) VALUES
    (1101, '北京市', 'BJS'), (1201, '天津市', 'TJS'), (1301, '石家庄市', 'SJZS'), (1401, '太原市', 'TYS'), (1501, '呼和浩特市', 'HHHTS'),
    (2101, '沈阳市', 'SYS'), (2201, '长春市', 'CCS'), (2301, '哈尔滨市', 'HEBS'), (3101, '上海市', 'SHS'), (3201, '南京市', 'NJS'),
    (3301, '杭州市', 'HZS'), (3401, '合肥市', 'HFS'), (3501, '福州市', 'FZS'), (3601, '南昌市', 'NCS'), (3701, '济南市', 'JNS'),
    (4101, '郑州市', 'ZZS'), (4201, '武汉市', 'WHS'), (4301, '长沙市', 'CSS'), (4401, '广州市', 'GZS'), (4501, '南宁市', 'NNS'),
    (4601, '海口市', 'HKS'), (5001, '重庆市', 'CQS'), (5101, '成都市', 'CDS'), (5201, '贵阳市', 'GYS'), (5301, '昆明市', 'KMS'),
    (5401, '拉萨市', 'LSS'), (6101, '西安市', 'XAS'), (6201, '兰州市', 'LZS'), (6301, '西宁市', 'XNS'), (6401, '银川市', 'YCS'),
    (6501, '乌鲁木齐市', 'WLMQS');
INSERT INTO NATIVEPLACE (NATIVEPLACEID, NATIVEPLACENAME, INPUT_CODE) SELECT PROVINCEID, PROVINCENAME, INPUT_CODE FROM PROVINCES;
INSERT INTO CHARGECLASSFULL (CHARGECLASSID, CHARGECLASSNAME, INPUT_CODE, OUT_FLAG) VALUES
    (1, '自费', 'ZF', 1), (2, '城镇职工医保', 'CZZGYB', 1), (3, '城乡居民医保', 'CXJMYB', 1), (4, '公费医疗', 'GFYL', 1), (5, '新农合', 'XNH', 0), (6, '商业保险', 'SYBX', 1);
INSERT INTO PROFESSIONS (PROFESSIONID, PROFESSIONNAME, INPUT_CODE) VALUES
    (11, '国家公务员', 'GJGWY'), (13, '专业技术人员', 'ZYJSRY'), (17, '职员', 'ZY'), (21, '企业管理人员', 'QYGLRY'), (24, '工人', 'GR'),
    (27, '农民', 'NM'), (31, '学生', 'XS'), (37, '现役军人', 'XYJR'), (51, '自由职业者', 'ZYZYZ'), (54, '个体经营者', 'GTJYZ'),
    (70, '无业人员', 'WYRY'), (80, '退（离）休人员', 'TLXRY'), (90, '其他', 'QT');
-- 拼音首字母：GB2312 一级汉字（B0A1-D7F9）按拼音排序，取各字母第一个字的编码为界
INSERT INTO DICT_PYWB (HANZI, PY_CODE)
SELECT convert_from(decode(to_hex(G.CODE), 'hex'), 'GBK'),
       (SELECT L.PY FROM (VALUES ('A', 45217), ('B', 45253), ('C', 45761), ('D', 46318), ('E', 46826), ('F', 47010), ('G', 47297),
            ('H', 47614), ('J', 48119), ('K', 49062), ('L', 49324), ('M', 49896), ('N', 50371), ('O', 50614), ('P', 50622), ('Q', 50906),
            ('R', 51387), ('S', 51446), ('T', 52218), ('W', 52698), ('X', 52980), ('Y', 53689), ('Z', 54481)) L (PY, CODE_FROM)
        WHERE L.CODE_FROM <= G.CODE ORDER BY L.CODE_FROM DESC LIMIT 1)
FROM generate_series(45217, 55289) G (CODE) WHERE G.CODE % 256 BETWEEN 161 AND 254;
-- 从 HIS 同步来的人员的角色（权限1 普通用户）
INSERT INTO ROLE (ROLEID, ROLENAME, ROLEGROUPID, ACCEPT_ROLE) VALUES (1, '普通用户', 0, 0);

-- 登录后菜单：事件处理、统计分析、系统管理、帮助（帮助的菜单组为 1005000）
INSERT INTO MENU_LIST (MENU_CODE, PAREN_TMENU_ID, MENU_TITLE, MENU_URL, IMAGE, MENU_FLAG) VALUES
    (1001002, 1001, '事件处理', NULL, 'chuli', '1'),
    (1001002001, 1001002, '待处理事件', 'ProcessPage/ProcessPage.aspx', NULL, '1'),
    (1001002002, 1001002, '事件查询', 'ProcessPage/SearchEvent.aspx', NULL, '1'),
    (1002, 0, '统计分析', NULL, 'tongji', '1'),
    (1002001, 1002, '统计分析', NULL, 'tongji', '1'),
    (1002001001, 1002001, '汇总统计', 'SummaryStatistics/SummaryStatistics.aspx', NULL, '1'),
    (1002001002, 1002001, '明细统计', 'DetailStatisticForCard/DetailStatisticForCard.aspx', NULL, '1'),
    (1003, 0, '系统管理', NULL, 'shezhi', '1'),
    (1003001, 1003, '基础数据', NULL, 'zidian', '1'),
    (1003001001, 1003001, '字典维护', 'GetDictData/DictMaintain.aspx', NULL, '1'),
    (1003001002, 1003001, '用户权限', 'GetDictData/UserPermission.aspx', NULL, '1'),
    (1003001003, 1003001, '科室菜单权限', 'GetDictData/DeptPermList.aspx', NULL, '1'),
    (1003002, 1003, '系统设置', NULL, 'shezhi', '1'),
    (1003002001, 1003002, '系统配置', 'ConfigPage/ConfigPage.aspx', NULL, '1'),
    (1003002002, 1003002, '表单设计', 'ConfigPage/FormDesign.aspx', NULL, '1'),
    (1003002003, 1003002, 'HIS数据同步', 'GetOtherSystemData/HisSync.aspx', NULL, '1'),
    (1005, 0, '帮助', NULL, 'bangzhu', '1'),
    (1005000, 1005, '使用帮助', NULL, 'bangzhu', '1'),
    (1005000001, 1005000, '上报操作说明', 'Help/ReportHelp.html', NULL, '1'),
    (1005000002, 1005000, '管理员操作说明', 'Help/AdminHelp.html', NULL, '1');

-- 报告卡与审核流程
-- 短信内容：卡片上报、分配处理、退回、关闭、处理完提交质控办时发送（按名称选用）
INSERT INTO SEND_MESSAGE_CONTENT (MESSAGE_NAME, MESSAGE_CONTENT) VALUES
    ('上报', '您有新上报的不良事件，请及时登录不良事件系统处理。'),
    ('分配', '您有分配给贵科室处理的不良事件，请及时登录不良事件系统处理。'),
    ('退回', '您上报的不良事件被退回，请及时登录不良事件系统修改。'),
    ('关闭', '您上报的不良事件已处理完毕并关闭。'),
    ('处理完提交', '有处理完毕提交质控办的不良事件，请及时登录不良事件系统审核。');
-- 卡号流水号：行政后勤 3、治安 4、其他 5（BALogisticsAdverse），药物不良反应 7（DrugBadActionBLL），可疑医疗器械 8（BSusMedInsBadEvt）
INSERT INTO SERIAL_LIST (AUTO_ID, SERIAL_NAME) VALUES ('3', '行政后勤'), ('4', '治安事件'), ('5', '其他事件'), ('7', '药物不良反应/事件'), ('8', '可疑医疗器械不良事件');
-- 药品不良反应名称
INSERT INTO DRUG_BAD_ACTION_NAME_DICT (INPUT_CODE, ACTION_NAME) VALUES ('PZ', '皮疹'), ('SY', '瘙痒'), ('EX', '恶心'), ('OT', '呕吐'), ('GMXXK', '过敏性休克'), ('TT', '头痛');
-- 医院感染报告卡卡号的流水号（BHospitaInfection 取 AUTO_ID 6）
INSERT INTO SERIAL_LIST (AUTO_ID, SERIAL_NAME) VALUES ('6', '医院感染报告卡');
-- 医院感染字典：病原菌、抗菌药物、感染部位
INSERT INTO CAUSATIVE_AGENT_DICT (CAUSATIVE_AGENT_NAME, INPUT_CODE, ORDER_NO) VALUES ('金黄色葡萄球菌', 'JHSPTQJ', 1), ('大肠埃希菌', 'DCAXJ', 2), ('铜绿假单胞菌', 'TLJDBJ', 3);
INSERT INTO ANTIBIOTIC_DICT (ANTIBIOTIC_NAME, INPUT_CODE, ORDER_NO) VALUES ('头孢曲松', 'TBQS', 1), ('左氧氟沙星', 'ZYFSX', 2), ('万古霉素', 'WGMS', 3);
INSERT INTO INFECT_AREA_DICT (INFECT_AREA_NAME, INPUT_CODE, ORDER_NO) VALUES ('下呼吸道', 'XHXD', 1), ('泌尿道', 'MND', 2), ('手术部位', 'SSBW', 3), ('血液', 'XY', 4);
-- 新版药物不良反应卡片的住院药品联想：1只列病人医嘱中的药品（计费），0列药品目录
INSERT INTO ZYXT.SYSCONFIG_DRUG (CONFIG_NAME, CONFIG_VALUE, CONFIG_MEMO) VALUES ('MASSUN', '0', '住院药品联想：1只列病人医嘱中的药品 0列药品目录');
-- 离床坠床事件卡号的流水号
INSERT INTO SERIAL_LIST (AUTO_ID, SERIAL_NAME) VALUES ('11', '离床坠床事件');
-- 导管评分表
INSERT INTO CATHETER_SCORE_DICT (SCORE_ITEM, SCORE_CONTENT, SCORE, ORDER_NO) VALUES
    ('意识', '清醒', 0, 1), ('意识', '躁动', 2, 2), ('导管种类', 'Ⅰ类导管', 3, 3), ('导管种类', 'Ⅱ类导管', 2, 4), ('活动', '自主活动', 1, 5);
-- 消息类别：程序写入的消息所用的类别
INSERT INTO MESSAGE_CLASS (MESSAGE_CLASS_ID, MESSAGE_CLASS_NAME) VALUES
    (50001, 'OA消息'), (80001, '不良事件上报提醒'), (80002, '病人不良事件提醒'), (80003, '不良事件提示消息');
-- 智能抓取的事件种类
INSERT INTO INTELLIGENT_CAPTURE_EVENT_TYPE (IDENTIFICATION, TYPE_NAME, ORDER_NO) VALUES
    ('1', '跌倒/坠床', 1), ('2', '非计划再次手术', 2), ('3', '输血反应', 3), ('4', '压力性损伤', 4), ('5', '非计划拔管', 5);
