/*
 * Nurse page base that writes the shared identity script block right after the base PreLoad runs.
 */
using System;

using System.Web;

using ZYHISDAL;
using ZYUtilTools;

namespace TelbeTo
{
    public class AbstractNurseScriptSubPage:AbstractNurseSubPage
    {
        protected override void OnPreLoad(EventArgs e)
        {
            base.OnPreLoad(e);
            ResponseComm();
        }
    }
}
