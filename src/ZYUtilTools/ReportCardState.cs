/*
 * Lists report card states as int values. Most values carry many alias names, and aliases that
 * share a value are the same enum value at run time, so code can tell states apart only by number,
 * never by which name was used.
 */
namespace ZYUtilTools
{
    /// <summary>
    /// 上报卡状态：REPORT_CARD_STATE、EXAMINE_VERIFY_RESULT及处理流程的CARD_TYPE、NEXT_STEP_STATE
    /// </summary>
    public enum ReportCardState : int
    {
        /// 补充拟制
        CardState1 = 1,
        /// 初审
        CardState2 = 2,
        /// 通过并完成
        CardState3 = 3,
        /// 处理中
        CardState4 = 4,
        /// 复审
        CardState5 = 5,
        /// 完成
        CardState6 = 6,
        /// 补充拟制
        CardState21 = 21,
        /// 审核
        CardState22 = 22,
        /// 退回修改
        CardState23 = 23,
        /// 非不良事件
        CardState30 = 30,
        /// 修改后待处理
        CardState41 = 41,
        /// 责任科室处理
        CardState42 = 42,
        /// 临床科主任审核
        CardState43 = 43,
        /// 补充拟制
        CardState44 = 44,
        /// 不良事件小组审核
        CardState45 = 45,
        /// 协作科室意见
        CardState58 = 58,
        CardState59 = 59,

        //保存未提交
        /// 保存不提交
        SaveNotSubmit = 10,
        /// <summary>
        /// Every name in this group equals 10, so Save == UnSubmit is true; 10 has no CardStateNN
        /// name.
        /// </summary>
        Save = 10,
        UnSubmit = 10,
        input = 10,
        /// 未提交
        noSubmitVerify = 10,
        SAVEANDSUBMIT = 10,
        保存未提交 = 10,
        已保存未提交 = 10,
        暂存 = 10,
        暂存不提交 = 10,
        待提交 = 10,
        填报中 = 10,
        提交待归档 = 10,

        //未开启科内审核，提交后直接到职能科室（质管办）初审
        Submit = 2,
        /// <summary>
        /// All of these equal 2, the same value as CardState2, so a switch cannot list two of them
        /// as separate cases.
        /// </summary>
        SUBMIT = 2,
        Submitted = 2,
        sureSubmit = 2,
        supervisor = 2,
        /// 医师提交给护士长
        HandlerNotSubmit = 2,
        /// 不良事件管理员审核
        ReportCardChecking = 2,
        WardDirectorConfirm = 2,
        质管办初审 = 2,
        已提交 = 2,
        已经提交 = 2,
        提交未审核 = 2,
        直接上报 = 2,
        开放 = 2,
        上报完成 = 2,
        上报医政科 = 2,
        待药剂科器械科处理 = 2,
        科室整改中 = 2,

        //科护士长录入或科内审核后，待职能科室审核
        NoNurseDelegation = 22,
        /// <summary>
        /// All of these equal 22, the same value as CardState22.
        /// </summary>
        HeadSubmit = 22,
        twoVerify = 22,
        /// 上报填制完成
        ReportFillInOK = 22,
        DeputyDirector = 22,
        Kong = 22,
        QC = 22,
        WaitingForDept = 22,
        YILIAOYUANYANGANKE = 22,
        OccupationalInlectionVerificationTrackBackToSupervisor = 22,
        职能科室审核 = 22,
        护士提交 = 22,
        待科室主管处理 = 22,
        总待审核 = 22,
        科长审核中 = 22,
        审核中 = 22,
        上报医务科 = 22,
        通知医务科 = 22,

        //科主任录入，科室已审核
        HandlerReved = 5,
        /// <summary>
        /// All of these equal 5, the same value as CardState5.
        /// </summary>
        MUWaitCheck = 5,
        deptAlreadyVerify = 5,
        /// 已经提交
        DeptSubmitted = 5,
        Depute = 5,
        YAOJIYANGANKE = 5,
        TheInfectedCardVerifierReturnToTheSupervisor = 5,
        科主任待审 = 5,
        待科室处理 = 5,
        待终审 = 5,
        副院长审核中 = 5,
        科室已审核 = 5,

        //待科主任审核
        DirectorNotSubmit = 43,
        /// <summary>
        /// All of these equal 43, the same value as CardState43; ToString on 43 returns one of
        /// these names or CardState43, and which one is not fixed.
        /// </summary>
        MedeHeadSubmit = 43,
        NurHeadSubmit = 43,
        /// 被其它科室转到药剂科审核
        toPhaVerify = 43,
        CardFinishSubDept = 43,
        DepartmentReporter = 43,
        ZanCunZiLiao = 43,
        ReviewWaiting = 43,
        /// 护士长审核确认
        ReportCardHeadChecking = 43,
        VER93 = 43,
        OccupationalInlectionVerificationSubmitToSupervisor = 43,
        科主任审核 = 43,
        护士长待科主任指派 = 43,
        待单位科主任审核 = 43,
        待审核 = 43,
        药剂科审核中 = 43,
        已上报 = 43,

        //良性不良事件护理部复核
        GpExamine = 45,
        /// <summary>
        /// All of these equal 45, the same value as CardState45.
        /// </summary>
        AlreadyAdvise = 45,
        HeadClosed = 45,

        /// <summary>
        /// The values 24 and 7 appear nowhere else in the enum.
        /// </summary>
        科护士长已签收 = 24,
        已审核上报待归档 = 7
    }
}
