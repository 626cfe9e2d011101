/*
 * Gives business-logic classes a shared base that carries a transfer object and a HIS data object,
 * and hands both to the data-access and dictionary objects it gets from a shared builder. It also
 * keeps named pools of serial numbers on the transfer. CreateGetSerialsPool must run for a type
 * before GetSerialBySerialsPool reads that type's queue, which the getter refills when it is
 * empty. AbstractBound gives page-bound classes the logged-in user's permission id, user record
 * and department name, each looked up from the HIS data object.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.SessionState;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZYUtilTools;
using System.Data.SqlClient;




namespace TelbeTo{
/// <summary>
/// 典型的抽象类, 封装了所有子类都有的属性和方法
/// </summary>
public abstract class AbstractBLL : IBLL{
#region 属性和构造函数

    protected ITransfer transfer = null;
    protected HISDataObj hisDataObj = null;

    public AbstractBLL(HISDataObj hisDataObj) {
      this.hisDataObj = hisDataObj;
    }

    public AbstractBLL() {

    }

    public AbstractBLL(ITransfer transfer, HISDataObj hisDataObj) {
      this.transfer = transfer;
      this.hisDataObj = hisDataObj;
    }
    #endregion



    #region 序列号缓存池的代码
    /// <summary>
    /// 获得序列号的缓存池
    /// </summary>
    private GetSerials getSerials { get { return this.Transfer.GetSerials; } }


    /// <summary>
    /// Throws if no transfer is set. A type that already has a pool throws unless withReplace is
    /// true. A new type gets its fetched serial details plus an empty queue.
    /// </summary>
    public void CreateGetSerialsPool(string type, decimal capacity, bool withReplace) {
      if (this.transfer == null) { throw new Exception("必须有事物传递对象"); }

      // Locking on the GetSerials type serializes pool changes across every instance in the
      // process, not just this object.
      lock (typeof(ZYUtilTools.GetSerials)) {
        if (getSerials == null) {
          this.transfer.GetSerials = new GetSerials();
        }

        if (getSerials.SerDic.ContainsKey(type)) {//如果，原来的池子中有了希望的池子, 加载一个连接池子，注意，一般情况下，不进行替换
          if (withReplace) {
            ZYHISDAL.ICreateSerial CreateSerial = new ZYHISDAL.CreateSerialMSSQL();
            // Replacing overwrites the stored details and calls Add for the type, while the
            // existing queue object stays in SerContainer.
            getSerials.SerDic[type] = CreateSerial.GetNBewSerials(type, capacity);
            getSerials.Add(type);
          }
          else {
            throw new Exception("已经存在名称为" + type + "的缓存池!");
          }
        }
        else {
          ZYHISDAL.ICreateSerial CreateSerial = new ZYHISDAL.CreateSerialMSSQL();

          getSerials.SerDic.Add(
            type,
            CreateSerial.GetNBewSerials(type, capacity)
            );

          getSerials.SerContainer.Add(
            type,
            new Queue<decimal>((int)capacity)
            );
        }
      }
    }

    /// <summary>
    /// The pool for type must already exist, or the SerContainer lookup throws
    /// KeyNotFoundException.
    /// </summary>
    public decimal GetSerialBySerialsPool(string type) {
      decimal serial = new decimal(0);

      lock (typeof(ZYUtilTools.GetSerials)) {
        Queue<decimal> queue = this.transfer.GetSerials.SerContainer[type];

        if (queue.Count <= 0) {
          decimal[] detail = getSerials.SerDic[type];
          ZYHISDAL.ICreateSerial CreateSerial = new ZYHISDAL.CreateSerialMSSQL();
          // Refills reuse the third stored detail value as the capacity for the new fetch.
          getSerials.SerDic[type] = CreateSerial.GetNBewSerials(type, detail[2]);
          getSerials.Add(type);//增补数据
        }
        // Dequeue throws InvalidOperationException if the queue is still empty after the refill.
        serial = queue.Dequeue();//不管怎么样，最少一个，返回，继续进行
      }
      return serial;
    }
    #endregion

    #region 属性
    /// <summary>
    /// 传递机制
    /// </summary>
    public ITransfer Transfer {
      get { return transfer; }
      set { transfer = value; }
    }
    /// <summary>
    /// 传递HIS数据的对象
    /// </summary>
    public HISDataObj HisDataObj {
      get { return hisDataObj; }
      set { hisDataObj = value; }
    }
    #endregion
    #region 工具方法
    /// <summary>
    /// 获得事物传递的工具类
    /// </summary>
    /// <typeparam name="T">待转换的类型</typeparam>
    /// <returns>转换之后的数据</returns>
    public T GetDALInstance<T>() {
      // The builder binds the instance to this object's transfer. The cast throws
      // InvalidCastException if the built class is not an IDAL.
      ZYHISDAL.IDAL dal = (ZYHISDAL.IDAL)ZYHISDAL.ClassBuilder.GetInstance().GetClass<T>(this.transfer);
      dal.HisDataObj = hisDataObj;
      return (T)dal;
    }
    public T GetDALInstance<T>(ZYUtilTools.ITransfer transer) {
      ZYHISDAL.IDAL dal = (ZYHISDAL.IDAL)ZYHISDAL.ClassBuilder.GetInstance().GetClass<T>(transer);
      dal.HisDataObj = hisDataObj;
      return (T)dal;
    }

    /// <summary>
    /// 获得典型的对象
    /// </summary>
    /// <param name="dictType">字典的枚举类型</param>
    public ZYHISDAL.DICT.IDictDAL GetDict(ZYUtilTools.HisDictType dictType) {
      ZYHISDAL.DICT.IDictDAL obj = ZYHISDAL.ClassBuilder.GetInstance().Factory.GetDict(dictType);
      obj.HisDataObj = hisDataObj;
      return obj;
    }
    public ZYHISDAL.DICT.IDictDAL GetDict(ZYUtilTools.HisDictType dictType, ZYUtilTools.ITransfer transfer) {
      ZYHISDAL.DICT.IDictDAL obj = ZYHISDAL.ClassBuilder.GetInstance().Factory.GetDict(dictType, transfer);
      obj.HisDataObj = hisDataObj;
      return obj;
    }

    /// <summary>
    /// 产生一个新的传递对象
    /// </summary>
    /// <returns>一个新的传递对象</returns>
    public ZYUtilTools.ITransfer GetTransfer() {
      // An existing transfer is returned itself, so callers share its state. A new one is created
      // only when none is set, and it is not stored back.
      if (this.transfer == null) {
        return new ZYUtilTools.Transfer();
      }
      else {
        return this.transfer;
      }
    }
    #endregion
  }


  public class AbstractBound {
    protected HISDataObj hisDataObj = null;

    public AbstractBound(HISDataObj hisDataObj) {
      this.hisDataObj = hisDataObj;
    }
    public AbstractBound(AbstractSubPage page) {

      try {
        // Any exception is swallowed, so hisDataObj stays null if the page cannot supply one.
        this.hisDataObj = page.GetHisDataObj();//获得当前person
      }
      catch { }

    }

    /// <summary>
    /// 登录用户（服务器核实的 hisDataObj.UserSysId）的权限ID；查询范围按它定，不信任客户端提交的权限
    /// </summary>
    protected string LoginPermissionId {
      // Each read builds a new BLL and queries again, with no caching.
      get { return new ZYBLL.ZYAERS.SystemUserForAersBLL(hisDataObj).GetPermissionIdByUserSysId(hisDataObj.UserSysId); }
    }

    /// <summary>
    /// 登录用户的工号、姓名（没有时为空串）
    /// </summary>
    protected ZYHISModel.User LoginUser {
      // A missing user is replaced by blank fields so callers can read UserCode and UserName
      // without null checks.
      get { return new UserBL(hisDataObj).GetUserFromUserSysId(hisDataObj.UserSysId) ?? new ZYHISModel.User { UserCode = "", UserName = "" }; }
    }

    /// <summary>
    /// 登录科室名称（没有时为空串）
    /// </summary>
    protected string LoginDeptName {
      get { ZYHISModel.Department dept = new DepartmentBL(hisDataObj).GetDepartmentById(hisDataObj.DeptId); return dept == null ? "" : dept.DeptName; }
    }
  }
}
