/*
 * Registers, edits, voids and looks up hospital-acquired pressure skin injury cards. Most methods
 * resolve an IPressureSkinInjury data object through GetDALInstance with the stored transfer and
 * forward the call to it. The add, update and second-level tracking methods write the main card
 * first. Only when that write succeeds do they rewrite the card's nurse remarks and ulcer-site
 * child rows through NurseTrackRemarkBLL and PressureSkinInjuryChildBLL, stamping each row with
 * the card number, the card id and a database-server time. The Pressure string chooses which child
 * tables are written, and any failed step returns false at once.
 */
using System;
using System.Data;
using ZYDAL.PressureSkinInjury;
using ZYUtilTools;
using ZYBLL.NurseTrackRemark;
using ZYBLL.PressureSkinInjuryChild;
using TelbeTo;

namespace ZYBLL.PressureSkinInjury
{
    /// <summary>
    /// 压力性皮肤损伤院内发生情况登记表
    /// </summary>
    public class PressureSkinInjuryBLL : AbstractBLL
    {
        /// <summary>
        /// 构造器
        /// </summary>
        public PressureSkinInjuryBLL(HISDataObj hisDataObj)
            : base(hisDataObj)
        { }

        /// <summary>
        /// 构造器
        /// </summary>
        public PressureSkinInjuryBLL(ITransfer transfer
            , HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        { }


        /// <summary>
        /// 添加压力性皮肤损伤院内发生情况登记表
        /// </summary>
        public bool AddPressureSkinInjuryDate(Model.PRESSURE_SKIN_INJURY model,string Pressure)
        {
            // The database server time is read once, so the card and the remarks written below
            // share one timestamp.
            DateTime dateTime = DataBaseInfo.GetDataBaseNow();
            // The next card number is derived from the current maximum returned by
            // GetMaxAndCardNo. Element 0 of the returned array is used as the numeric card id and
            // element 1 as the card number string.
            string[] cardNo = ZYComm.GetNewCardNo(ReportCardNameType.PressureSkinInjury, this.GetMaxAndCardNo(), dateTime);
            // Convert.ToDecimal throws FormatException if element 0 is not numeric text, and in
            // that case the insert below is never reached.
            model.CARD_ID = Convert.ToDecimal(cardNo[0]);
            model.CARD_NO = cardNo[1];
            model.CREAT_DATE = dateTime;
            // Both helper objects are built with hisDataObj only; the transfer held by this
            // instance is not passed to them.
            NurseTrackRemarkBLL nurseBLL = new NurseTrackRemarkBLL(hisDataObj);
            PressureSkinInjuryChildBLL childBLL = new PressureSkinInjuryChildBLL(hisDataObj);

            // The main card must be inserted first. Remarks and child rows are written only after
            // it succeeds, and each carries the card number assigned above.
            if (AddPressureSkinInjuryData(model, Pressure))
            {
                //护士意见表
                foreach (Model.NURSE_TRACK_REMARK remark in model.TRACK_RECORD)
                {
                    // Each remark object in model.TRACK_RECORD is changed in place, so the
                    // caller's model also ends up holding the card number and timestamp.
                    remark.CREAT_DATE = dateTime;
                    remark.CARD_NO = model.CARD_NO;
                    // The loop stops at the first failed insert and returns false; remarks
                    // inserted before it are not removed here.
                    if (!nurseBLL.AddNurseTrackRemarkData(remark))
                    {
                        return false;
                    }
                }

                //新版
                if (Pressure != "1" && Pressure != "3")
                {
                    //院内压力性皮肤损伤明细表
                    foreach (Model.PRESSURE_SKIN_INJURY_CHILD child in model.ULCER_SITE)
                    {
                        // Child rows are written only when Pressure is neither "1" nor "3"; for
                        // example, "2" or "4" writes both the in-hospital ULCER_SITE list and the
                        // out-of-hospital OUT_ULCER_SITE list. Each child row is linked to its
                        // parent by both the card number and the decimal card id.
                        child.CARD_NO_CHILD = model.CARD_NO;// 压力性皮肤损伤卡号
                        child.CARD_ID_CHILD = model.CARD_ID;// 压力性皮肤损伤ID
                        if (!childBLL.AddPressureSkinInjuryChildNew(child))
                        {
                            return false;
                        }
                    }

                    //院外压力性皮肤损伤明细表
                    foreach (Model.OUT_PRESSURE_SKIN_INJURY_CHILD outChild in model.OUT_ULCER_SITE)
                    {
                        // Out-of-hospital sites go through AddOutPressureSkinInjuryChild, a
                        // separate insert from the in-hospital one, and use the same two link
                        // keys.
                        outChild.CARD_NO_CHILD = model.CARD_NO;// 压力性皮肤损伤卡号
                        outChild.CARD_ID_CHILD = model.CARD_ID;// 压力性皮肤损伤ID
                        if (!childBLL.AddOutPressureSkinInjuryChild(outChild))
                        {
                            return false;
                        }
                    }
                }

                // This is reached only when the main insert and every listed remark and child
                // insert returned true; empty lists are simply skipped.
                return true;

            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 添加压力性皮肤损伤院内发生情况登记表
        /// </summary>
        public bool AddPressureSkinInjuryData(Model.PRESSURE_SKIN_INJURY model, string Pressure)
        {
            // Pressure is passed to the data layer unchanged, along with the model.
            IPressureSkinInjury dal = this.GetDALInstance<IPressureSkinInjury>(this.transfer);
            return dal.Add(model, Pressure);
        }

        /// <summary>
        /// Returns the current maximum card value, which AddPressureSkinInjuryDate uses as input to
        /// card number generation.
        /// </summary>
        public string GetMaxAndCardNo()
        {
            IPressureSkinInjury dal = this.GetDALInstance<IPressureSkinInjury>(this.transfer);
            return dal.GetMaxAndCardNo();
        }


        /// <summary>
        /// 查询患者信息列表,包括表单状态
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        public DataSet SearchPressureSkinInjuryData(string strWhere, string source, string position)
        {
            // strWhere, source and position are forwarded to GetCardData unchanged; this method
            // adds no filtering of its own.
            IPressureSkinInjury dal = this.GetDALInstance<IPressureSkinInjury>(this.transfer);
            return dal.GetCardData(strWhere, source, position);
        }

        /// <summary>
        /// 根据卡号查询表数据
        /// </summary>
        /// <param name="CARD_NO">卡号</param>
        public DataSet GetPressureSkinInjuryDataByCardNo(string CARD_NO)
        {
            // The card number string is passed to GetCardDataByCardId unchanged.
            IPressureSkinInjury dal = this.GetDALInstance<IPressureSkinInjury>(this.transfer);
            return dal.GetCardDataByCardId(CARD_NO);
        }

        /// <summary>
        /// 打印压力性皮肤损伤院内发生情况登记表
        /// </summary>
        public DataSet Print(string CARD_NO)
        {
            // Print data is fetched by card number from the data layer's Print query.
            IPressureSkinInjury dal = this.GetDALInstance<IPressureSkinInjury>(this.transfer);
            return dal.Print(CARD_NO);
        }

        /// <summary>
        /// 修改压力性皮肤损伤院内发生情况登记表
        /// </summary>
        public bool UpdatePressureSkinInjuryData(Model.PRESSURE_SKIN_INJURY model, string Pressure)
        {
            IPressureSkinInjury dal = this.GetDALInstance<IPressureSkinInjury>(this.transfer);
            // The database server time is used for the re-inserted remarks and child rows; the
            // main card's own update does not receive it here.
            DateTime dateTime = DataBaseInfo.GetDataBaseNow();
            NurseTrackRemarkBLL nurseBLL = new NurseTrackRemarkBLL(hisDataObj);
            PressureSkinInjuryChildBLL childBLL = new PressureSkinInjuryChildBLL(hisDataObj);

            // Pressure is not passed to Update; below, it only chooses which child tables are
            // rebuilt.
            if (dal.Update(model))
            {
                // Remarks are replaced, not merged: every remark for the card number is deleted,
                // then each entry in TRACK_RECORD is inserted again, so an empty list leaves the
                // card with no remarks. A failed delete returns false before any insert.
                if (nurseBLL.DeleteNurseTrackRemarkData(model.CARD_NO))
                {
                    //护士意见表
                    foreach (Model.NURSE_TRACK_REMARK remark in model.TRACK_RECORD)
                    {
                        remark.CREAT_DATE = dateTime;
                        remark.CARD_NO = model.CARD_NO;
                        if (!nurseBLL.AddNurseTrackRemarkData(remark))
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }

                //如何是旧版
                if (Pressure == "4")
                {
                    //院内
                    //院内压疮明细表
                    if (childBLL.DeletePressureSkinChild(model.CARD_NO))
                    {
                        // Pressure "4" rebuilds both child tables. In-hospital rows are deleted
                        // first, then out-of-hospital rows, and ULCER_SITE and OUT_ULCER_SITE are
                        // re-inserted only when both deletes succeed.
                        if (childBLL.DeleteOutPressureSkinChild(model.CARD_NO))
                        {
                            //院内压力性皮肤损伤明细表
                            Model.PRESSURE_SKIN_INJURY_CHILD child;
                            foreach (Model.PRESSURE_SKIN_INJURY_CHILD childs in model.ULCER_SITE)
                            {
                                // child refers to the same list item, so the stamped fields are
                                // written onto the objects in model.ULCER_SITE.
                                child = childs;
                                child.CREAT_DATE = dateTime;
                                child.CARD_NO_CHILD = model.CARD_NO;// 压力性皮肤损伤卡号
                                child.CARD_ID_CHILD = model.CARD_ID;// 压力性皮肤损伤ID
                                if (!childBLL.AddPressureSkinInjuryChildNew(child))
                                {
                                    return false;
                                }
                            }

                            //院外压力性皮肤损伤明细表
                            foreach (Model.OUT_PRESSURE_SKIN_INJURY_CHILD outChild in model.OUT_ULCER_SITE)
                            {
                                outChild.CREAT_DATE = dateTime;
                                outChild.CARD_NO_CHILD = model.CARD_NO;// 压力性皮肤损伤卡号
                                outChild.CARD_ID_CHILD = model.CARD_ID;// 压力性皮肤损伤ID
                                if (!childBLL.AddOutPressureSkinInjuryChild(outChild))
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                //如果是新版
                else if (Pressure != "1" && Pressure != "3")
                {
                    // Any other value except "1" and "3", for example "2", deletes and rebuilds
                    // only the in-hospital rows; out-of-hospital rows and OUT_ULCER_SITE are left
                    // as they are. With "1" or "3", neither child table is touched.
                    if (childBLL.DeletePressureSkinChild(model.CARD_NO))
                    {
                        //院内压力性皮肤损伤明细表
                        foreach (Model.PRESSURE_SKIN_INJURY_CHILD child in model.ULCER_SITE)
                        {
                            child.CREAT_DATE = dateTime;
                            child.CARD_NO_CHILD = model.CARD_NO;// 压力性皮肤损伤卡号
                            child.CARD_ID_CHILD = model.CARD_ID;// 压力性皮肤损伤ID
                            if (!childBLL.AddPressureSkinInjuryChildNew(child))
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                }


                // True once the card update, the remark rebuild and whichever child rebuild
                // Pressure selected have all succeeded.
                return true;

            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 作废压力性皮肤损伤院内发生情况登记表
        /// </summary>
        /// <param name="CARD_NO">卡号</param>
        public bool CancelPressureSkinInjuryData(string CARD_NO)
        {
            // Voiding is a single data-layer call keyed by card number; this method does not
            // change remarks or child rows.
            IPressureSkinInjury dal = this.GetDALInstance<IPressureSkinInjury>(this.transfer);
            return dal.CancelData(CARD_NO);
        }


        /// <summary>
        /// 修改压疮单表状态
        /// </summary>
        /// <param name="CARD_NO">卡号</param>
        /// <param name="cardState">状态</param>
        /// <returns>true or false</returns>
        public bool UpdateCardState(string CARD_NO, decimal cardState, string LastUpdateBy)
        {
            // Only the card number and the new state value reach the data layer.
            IPressureSkinInjury dal = this.GetDALInstance<IPressureSkinInjury>(this.transfer);
            DateTime dateTime = DataBaseInfo.GetDataBaseNow();
            return dal.UpdateCardState(CARD_NO, cardState);
        }




        /// <summary>
        /// 查询患者信息列表,包括表单状态
        /// </summary>
        /// <param name="strWhere">strWhere</param>
        /// <returns>DataSet</returns>
        public DataSet SelectSkinNewqData(string strWhere)
        {
            // The condition string goes to SelectSkinNewqData as given.
            IPressureSkinInjury dal = this.GetDALInstance<IPressureSkinInjury>(this.transfer);
            return dal.SelectSkinNewqData(strWhere);
        }

        /// <summary>
        /// 获得患者信息根据退报卡ID
        /// </summary>
        /// <param name="reportCardId">reportCardId</param>
        /// <returns>DataSet</returns>
        public DataSet GetPatMessageByRptId(string reportCardId)
        {
            // The report card id is passed as a string directly to GetPatMessageByRptId.
            IPressureSkinInjury dal = this.GetDALInstance<IPressureSkinInjury>(this.transfer);
            return dal.GetPatMessageByRptId(reportCardId);
        }

        /// <summary>
        /// 获取护理形式
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet GetNursingManagement()
        {
            // This lookup and the two below take no arguments and return the data layer's list as
            // it comes.
            IPressureSkinInjury dal = this.GetDALInstance<IPressureSkinInjury>(this.transfer);
            return dal.GetNursingManagement();
        }


        /// <summary>
        /// 获取患者状态描述
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet GetPatientState()
        {
            IPressureSkinInjury dal = this.GetDALInstance<IPressureSkinInjury>(this.transfer);
            return dal.GetPatientState();
        }

        /// <summary>
        /// 获取cpis评分表
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet GetCatheterScore()
        {
            IPressureSkinInjury dal = this.GetDALInstance<IPressureSkinInjury>(this.transfer);
            return dal.GetCatheterScore();
        }

        /// <summary>
        /// 添加压力性皮肤损伤院内发生情况登记表 二级追踪
        /// </summary>
        public bool AddRecordPressureSoresDiscussion(Model.PRESSURE_SKIN_INJURY model)
        {
            IPressureSkinInjury dal = this.GetDALInstance<IPressureSkinInjury>(this.transfer);
            DateTime dateTime = DataBaseInfo.GetDataBaseNow();
            NurseTrackRemarkBLL nurseBLL = new NurseTrackRemarkBLL(hisDataObj);

            // The discussion update must succeed before the remark rows for this card number are
            // deleted through DeleteRecordPressureSoresDiscussion and re-inserted from
            // TRACK_RECORD. A failure at any step returns false, and neither ulcer-site list is
            // used here.
            if (dal.UpdateRecordPressureSoresDiscussion(model))
            {
                //删除护士意见表
                if (nurseBLL.DeleteRecordPressureSoresDiscussion(model.CARD_NO))
                {
                    //护士意见表
                    foreach (Model.NURSE_TRACK_REMARK remark in model.TRACK_RECORD)
                    {
                        // Each re-inserted remark gets the database time read at the start of this
                        // method, not its earlier creation time.
                        remark.CREAT_DATE = dateTime;
                        remark.CARD_NO = model.CARD_NO;
                        if (!nurseBLL.AddNurseTrackRemarkData(remark))
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 科室重点关注界面，打印时会诊单里查询数据
        /// </summary>
        /// <param name="cardNo">卡号</param>
        /// <returns>dataset</returns>
        public DataSet PrintRecordPressureSoresDiscussionCardNo(string cardNo)
        {
            // Discussion print data is fetched by card number and returned unchanged.
            IPressureSkinInjury dal = this.GetDALInstance<IPressureSkinInjury>(this.transfer);
            return dal.PrintRecordPressureSoresDiscussionCardNo(cardNo);
        }


        /// <summary>
        /// 修改压力性皮肤损伤院内发生情况登记表
        /// </summary>
        public bool updateDepartmentRemark(Model.PRESSURE_SKIN_INJURY model)
        { 
            // Two data-layer updates run in order: the department and report department name
            // first, then the department remark.
            IPressureSkinInjury dal = this.GetDALInstance<IPressureSkinInjury>(this.transfer);
            //修改科室
            if (dal.updateDepartmentAndreportDeptName(model))
            {
                // The remark update runs only after the department update succeeds, so true means
                // both calls returned true.
                if (!dal.updateDepartmentRemark(model))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 查询科室，作为修改科室的下拉列表
        /// </summary>
        /// <param name="cardNo">卡号</param>
        /// <returns>DataSet</returns>
        public DataSet GetTransferDepartmentByCardNo(string cardNo)
        {
            // Supplies the department choices for the given card, passed through from
            // GetTransferDepartmentByCardNo.
            IPressureSkinInjury dal = this.GetDALInstance<IPressureSkinInjury>(this.transfer);
            return dal.GetTransferDepartmentByCardNo(cardNo);
        }
        
    }
}
