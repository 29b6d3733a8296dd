/*
 * A Button subclass that adds no members or behavior of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace GarriNix.Controles
{
    public class ClickButton : Button
    {
        public ClickButton()
        {

        }
    }
}
