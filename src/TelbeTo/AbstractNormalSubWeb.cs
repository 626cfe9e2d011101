/*
 * Page base that, after the base PreLoad, writes the shared identity script block into the
 * response once.
 */
using System;

using System.Web;

using ZYHISDAL;
using ZYUtilTools;
namespace TelbeTo
{
    public class AbstractNormalSubWeb : AbstractSubPage
    {
        public AbstractNormalSubWeb()
            : base()
        {

        }
        protected override void OnPreLoad(EventArgs e)
        {
            base.OnPreLoad(e);
            ResponseComm();
        }

    }
}
