/*
 * Inherits AbstractSubPage's request setup and checks without adding or overriding anything.
 */
using System.Web;

using ZYHISDAL;
using ZYUtilTools;
namespace TelbeTo
{
    public class AbstractReSubWeb : AbstractSubPage
    {
        public AbstractReSubWeb()
            : base()
        {

        }
    }
}
