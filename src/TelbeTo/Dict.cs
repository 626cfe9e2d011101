/*
 * Serves AJAX dictionary lookups and inserts for data-entry pages. DictControl reads the XML
 * request fields type, table and InputCode, then routes to one private handler per table. Each
 * select handler asks the matching data-access interface for rows filtered by InputCode and writes
 * an XML document whose <complete> root holds one <option> per row. Each insert handler writes
 * back whatever the data layer returns. Two public methods build the same option XML for charge
 * classes and professions with an empty filter, and return it as a string instead of writing it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;
using ZYUtilTools;
using System.Web;

namespace TelbeTo
{
    /// <summary>
    /// Every data-access object in this class is resolved through ClassBuilder with the transfer
    /// inherited from AbstractBLL, so all handlers of one instance share it.
    /// </summary>
    public class DictBLL : AbstractBLL
    {
        #region 初始化
        public DictBLL(ZYUtilTools.HISDataObj hisDataObj)
            : base(hisDataObj)
        {
        }
        /// <summary>
        /// Supplying an ITransfer here means the DAL objects created by every handler below receive
        /// it through the inherited transfer member.
        /// </summary>
        public DictBLL(ITransfer transfer, ZYUtilTools.HISDataObj hisDataObj)
            : base(transfer, hisDataObj)
        {
        }
        #endregion


        #region 收费相关操作
        /// <summary>
        /// ajax控制  技术性明细类别
        /// </summary>
        /// <param name="request"></param>
        /// <param name="response"></param>
        /// <returns></returns>
        public void DictControl(HttpRequest request, HttpResponse response)
        {
            // Only the types "select" and "insert" are handled. Any other type, or a table name
            // not listed in the matching switch, writes nothing to the response.
            string _Type = null;
            ZYXmlAjaxGet _Xml = new ZYXmlAjaxGet(request);
            _Type = _Xml.GetTextValue("type");
            if (_Type == "select")
            {
                string _TableName = _Xml.GetTextValue("table");
                string _InputCode = _Xml.GetTextValue("InputCode");
                // Table names are compared case-sensitively by the switch, so "address" matches no
                // case and produces no output.
                switch (_TableName)
                {
                    case "Address":
                        GetAddress(response, _InputCode);
                        break;
                    case "ChargeClass":
                        GetChargeClass(response, _InputCode, true);
                        break;
                    case "Company":
                        GetCompany(response, _InputCode);
                        break;
                    case "Country":
                        GetCountry(response, _InputCode);
                        break;
                    case "Province":
                        GetProvince(response, _InputCode);
                        break;
                    case "City":
                        GetCity(response, _InputCode);
                        break;
                    case "Town":
                        GetTown(response, _InputCode);
                        break;
                    case "NativePlace":  //籍贯
                        GetNativePlace(response, _InputCode);
                        break;
                    case "Nation":  //民族
                        GetNation(response, _InputCode);
                        break;
                }
            }
            else if (_Type == "insert")
            {
                string _TableName = _Xml.GetTextValue("table");
                string _InputCode = _Xml.GetTextValue("InputCode");
                // Only Address, Company and NativePlace accept inserts; the other select tables
                // have no insert path here.
                switch (_TableName)
                {
                    case "Address":
                        InsertAddress(response, _InputCode);
                        break;
                    case "Company":
                        InsertCompany(response, _InputCode);
                        break;
                    case "NativePlace":
                        InsertNativePlace(response, _InputCode); 
                        break;
                }
            }
        }
        #endregion

        private void GetNation(HttpResponse response, string InputCode)
        {
            // This is the pattern shared by every select handler: resolve the DAL interface, query
            // by the input code, wrap each row as <option value="id">name</option> inside
            // <complete>, clear the response, then write the XML.
            ZYHISDAL.DICT.INationDAL INationDAL = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ZYHISDAL.DICT.INationDAL>(transfer); //得到当前接口
            IList<ZYHISModel.DICT.Nation> _list = INationDAL.SelectNationListByPY(InputCode);
            StringBuilder _builder = new StringBuilder();
            _builder.Append("<?xml version=\"1.0\" ?><complete>");
            // An empty result list still produces a valid document: the declaration followed by an
            // empty <complete></complete> pair.
            for (int i = 0; i < _list.Count; i++)
            {
                _builder.Append("<option value=\"");
                // The option's value attribute carries NationId and the element text carries
                // NationName.
                _builder.Append(_list[i].NationId.ToString());
                _builder.Append("\">");
                _builder.Append(_list[i].NationName);
                _builder.Append("</option>");
            }
            _builder.Append("</complete>");
            // Clear discards anything already buffered in the response, so the body consists only
            // of this XML document.
            response.Clear();
            response.Write(_builder.ToString());
        }

        private void InsertNativePlace(HttpResponse response, string InputCode)
        {
            ZYHISDAL.DICT.INativePlaceDAL companyDAL = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ZYHISDAL.DICT.INativePlaceDAL>(transfer); //得到当前接口
            // Unlike the Company and Address inserts, this DAL call returns a string, which is
            // written as-is for the caller to interpret.
            string _reNativePlace = companyDAL.InsertNativePlace(InputCode);
            response.Clear();
            response.Write(_reNativePlace);
        }
        private void GetNativePlace(HttpResponse response, string InputCode)
        {
            ZYHISDAL.DICT.INativePlaceDAL _Provinces = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ZYHISDAL.DICT.INativePlaceDAL>(transfer); //得到当前接口
            IList<ZYHISModel.DICT.NativePlace> _Provincesist = _Provinces.SelectNativePlaceListByPY(InputCode);
            StringBuilder _builder = new StringBuilder();
            _builder.Append("<?xml version=\"1.0\" ?><complete>");
            for (int i = 0; i < _Provincesist.Count; i++)
            {
                _builder.Append("<option value=\"");
                // NativePlaceId is appended directly rather than through ToString;
                // StringBuilder.Append formats it as text for the value attribute.
                _builder.Append(_Provincesist[i].NativePlaceId);
                _builder.Append("\">");
                _builder.Append(_Provincesist[i].NativePlaceName);
                _builder.Append("</option>");
            }
            _builder.Append("</complete>");
            response.Clear();
            response.Write(_builder.ToString());
        }

        private void GetTown(HttpResponse response, string InputCode)
        {
            ZYHISDAL.DICT.ITownDAL _Town = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ZYHISDAL.DICT.ITownDAL>(transfer); //得到当前接口
            // The order of the town options follows the order of the list returned by
            // SelectTownListByPY.
            IList<ZYHISModel.DICT.Town> _Townlist = _Town.SelectTownListByPY(InputCode);
            StringBuilder _builder = new StringBuilder();
            _builder.Append("<?xml version=\"1.0\" ?><complete>");
            for (int i = 0; i < _Townlist.Count; i++)
            {
                _builder.Append("<option value=\"");
                _builder.Append(_Townlist[i].TownId);
                _builder.Append("\">");
                _builder.Append(_Townlist[i].TownName);
                _builder.Append("</option>");
            }
            _builder.Append("</complete>");
            response.Clear();
            response.Write(_builder.ToString());
        }
        private void GetCity(HttpResponse response, string InputCode)
        {
            ZYHISDAL.DICT.ICityDAL _Citys = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ZYHISDAL.DICT.ICityDAL>(transfer); //得到当前接口
            // The only filter sent to the DAL is InputCode, so city options do not depend on any
            // province choice.
            IList<ZYHISModel.DICT.City> _Citylist = _Citys.SelectCityListByPY(InputCode);
            StringBuilder _builder = new StringBuilder();
            _builder.Append("<?xml version=\"1.0\" ?><complete>");
            for (int i = 0; i < _Citylist.Count; i++)
            {
                _builder.Append("<option value=\"");
                _builder.Append(_Citylist[i].CityId);
                _builder.Append("\">");
                _builder.Append(_Citylist[i].CityName);
                _builder.Append("</option>");
            }
            _builder.Append("</complete>");
            response.Clear();
            response.Write(_builder.ToString());
        }
        private void GetProvince(HttpResponse response, string InputCode)
        {
            ZYHISDAL.DICT.IProvinceDAL _Provinces = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ZYHISDAL.DICT.IProvinceDAL>(transfer); //得到当前接口
            // Province rows are filtered only by InputCode, in the same way as the city and town
            // lookups.
            IList<ZYHISModel.DICT.Provinces> _Provincesist = _Provinces.SelectProvincesListByPY(InputCode);
            StringBuilder _builder = new StringBuilder();
            _builder.Append("<?xml version=\"1.0\" ?><complete>");
            for (int i = 0; i < _Provincesist.Count; i++)
            {
                _builder.Append("<option value=\"");
                _builder.Append(_Provincesist[i].ProvinceId);
                _builder.Append("\">");
                _builder.Append(_Provincesist[i].ProvinceName);
                _builder.Append("</option>");
            }
            _builder.Append("</complete>");
            response.Clear();
            response.Write(_builder.ToString());
        }
        private void GetCountry(HttpResponse response, string InputCode)
        {
            ZYHISDAL.DICT.ICountryDAL _Countrys = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ZYHISDAL.DICT.ICountryDAL>(transfer); //得到当前接口
            // Country rows use CountryId as the option value and CountryName as the text.
            IList<ZYHISModel.DICT.Country> _Countrylist = _Countrys.SelectCountryListByPY(InputCode);
            StringBuilder _builder = new StringBuilder();
            _builder.Append("<?xml version=\"1.0\" ?><complete>");
            for (int i = 0; i < _Countrylist.Count; i++)
            {
                _builder.Append("<option value=\"");
                _builder.Append(_Countrylist[i].CountryId);
                _builder.Append("\">");
                _builder.Append(_Countrylist[i].CountryName);
                _builder.Append("</option>");
            }
            _builder .Append( "</complete>");
            response.Clear();
            response.Write(_builder.ToString());
        }
        private void InsertCompany(HttpResponse response, string InputCode)
        {
            ZYHISDAL.DICT.ICompanyDAL companyDAL= ZYHISDAL.ClassBuilder.GetInstance().GetClass<ZYHISDAL.DICT.ICompanyDAL>(transfer); //得到当前接口
            // The integer returned by InsertCompany is written as decimal text and is the whole
            // response body; its meaning is defined by the DAL.
            int _reCompany = companyDAL.InsertCompany(InputCode);
            response.Clear();
            response.Write(_reCompany.ToString());
        }
        private void GetCompany(HttpResponse response, string InputCode)
        {
            ZYHISDAL.DICT.ICompanyDAL _Companys = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ZYHISDAL.DICT.ICompanyDAL>(transfer); //得到当前接口
            // Company ids are converted with ToString before being placed in the value attribute.
            IList<ZYHISModel.DICT.Company> _Companylist = _Companys.SelectCompanyListByPY(InputCode);
            StringBuilder _builder = new StringBuilder();
            _builder.Append("<?xml version=\"1.0\" ?><complete>");
            for (int i = 0; i < _Companylist.Count; i++)
            {
                _builder.Append("<option value=\"");
                _builder.Append(_Companylist[i].CompanyId.ToString());
                _builder.Append("\">");
                _builder.Append(_Companylist[i].CompanyName);
                _builder.Append("</option>");
            }
            _builder.Append("</complete>");
            response.Clear();
            response.Write(_builder.ToString());
        }

        private void InsertAddress(HttpResponse response, string InputCode)
        {
            ZYHISDAL.DICT.IAddressDAL _Addres = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ZYHISDAL.DICT.IAddressDAL>(transfer); //得到当前接口
            // As with companies, the integer returned by the address insert becomes the entire
            // response text.
            int _reAddres = _Addres.InsertAddress(InputCode);
            response.Clear();
            response.Write(_reAddres.ToString());
        }
        private void GetChargeClass(HttpResponse response, string InputCode, bool IsOut)
        {
            ZYHISDAL.DICT.IChargeClassDAL _ChargeClasss = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ZYHISDAL.DICT.IChargeClassDAL>(transfer); //得到当前接口
            // Charge classes are read as ChargeClassFull rows filtered by InputCode, with true
            // passed as the second query argument.
            IList<ZYHISModel.DICT.ChargeClassFull> _ChargeClasslist = _ChargeClasss.SelectChargeClassListByPY(InputCode, true);
            StringBuilder _builder = new StringBuilder();
            _builder.Append("<?xml version=\"1.0\" ?><complete>");
            for (int i = 0; i < _ChargeClasslist.Count; i++)
            {
                _builder.Append("<option value=\"");
                _builder.Append(_ChargeClasslist[i].ChargeClassId.ToString());
                _builder.Append("\">");
                _builder.Append(_ChargeClasslist[i].ChargeClassName);
                _builder.Append("</option>");
            }
            _builder.Append("</complete>");
            response.Clear();
            response.Write(_builder.ToString());
        }
        public string GetChargeClass()
        {
            ZYHISDAL.DICT.IChargeClassDAL _ChargeClasss = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ZYHISDAL.DICT.IChargeClassDAL>(transfer); //得到当前接口
            // An empty filter string is passed, so this builds options from whatever
            // SelectChargeClassListByPY returns for no input code. The XML is returned to the
            // caller rather than written to a response.
            IList<ZYHISModel.DICT.ChargeClassFull> _ChargeClasslist = _ChargeClasss.SelectChargeClassListByPY("", true);
            StringBuilder _builder = new StringBuilder();
            _builder.Append("<?xml version=\"1.0\" ?><complete>");
            for (int i = 0; i < _ChargeClasslist.Count; i++)
            {
                _builder.Append("<option value=\"");
                _builder.Append(_ChargeClasslist[i].ChargeClassId.ToString());
                _builder.Append("\">");
                _builder.Append(_ChargeClasslist[i].ChargeClassName);
                _builder.Append("</option>");
            }
            _builder.Append("</complete>");
            return _builder.ToString();
        }

        /// <summary>
        /// 取职业列表
        /// </summary>
        /// <returns></returns>
        public string GetProfession()  
        {
            ZYHISDAL.DICT.IProfessionsDAL _Professions = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ZYHISDAL.DICT.IProfessionsDAL>(transfer); //得到当前接口
            // Professions are loaded with an empty filter and returned as the same
            // <complete>/<option> XML string.
            IList<ZYHISModel.DICT.Professions> _Professionslist = _Professions.SelectProfessionsListByPY("");
            StringBuilder _builder = new StringBuilder();
            _builder.Append("<?xml version=\"1.0\" ?><complete>");
            for (int i = 0; i < _Professionslist.Count; i++)
            {
                _builder.Append("<option value=\"");
                _builder.Append(_Professionslist[i].ProfessionId.ToString());
                _builder.Append("\">");
                _builder.Append(_Professionslist[i].ProfessionName);
                _builder.Append("</option>");
            }
            _builder.Append("</complete>");
            return _builder.ToString();
        }

        private void GetProfession(HttpResponse response, string InputCode)
        {
            ZYHISDAL.DICT.IProfessionsDAL _Professions = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ZYHISDAL.DICT.IProfessionsDAL>(transfer); //得到当前接口
            IList<ZYHISModel.DICT.Professions> _Professionslist = _Professions.SelectProfessionsListByPY(InputCode);
            StringBuilder _builder = new StringBuilder();
            _builder.Append("<?xml version=\"1.0\" ?><complete></complete>");
            for (int i = 0; i < _Professionslist.Count; i++)
            {
                _builder.Append("<option value=\"");
                _builder.Append(_Professionslist[i].ProfessionId.ToString());
                _builder.Append("\">");
                _builder.Append(_Professionslist[i].ProfessionName);
                _builder.Append("</option>");
            }
            _builder.Append("</complete>");
            response.Clear();
            response.Write(_builder.ToString());
        }

        private void GetAddress(HttpResponse response, string InputCode)
        {
            ZYHISDAL.DICT.IAddressDAL _Address = ZYHISDAL.ClassBuilder.GetInstance().GetClass<ZYHISDAL.DICT.IAddressDAL>(transfer); //得到当前接口
            IList<ZYHISModel.DICT.Address> _Addreslist = _Address.SelectAddressListByPY(InputCode);
            StringBuilder _builder = new StringBuilder();
            _builder.Append("<?xml version=\"1.0\" ?><complete>");
            for (int i = 0; i < _Addreslist.Count; i++)
            {
                _builder.Append("<option value=\"");
                _builder.Append(_Addreslist[i].AddressId.ToString());
                _builder.Append("\">");
                // Address names are passed through HttpUtility.HtmlEncode, so characters such as <
                // or & in a name become entities and cannot break the option element.
                _builder.Append(HttpUtility.HtmlEncode(_Addreslist[i].AddressName));
                _builder.Append("</option>");
            }
            _builder.Append("</complete>");
            response.Clear();
            response.Write(_builder.ToString());
        }
    }
}
