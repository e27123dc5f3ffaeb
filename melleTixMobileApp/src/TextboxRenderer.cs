/*
 * Subclass of Entry that adds nothing, so it behaves exactly like Entry.
 */
using Xamarin.Forms;
namespace _melleTix.MobileApp
{
    public class TextboxRenderer : Entry
    {
        public TextboxRenderer()
        {
        }
    }
}
