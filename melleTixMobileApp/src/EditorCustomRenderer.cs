/*
 * Subclass of Editor that adds nothing, so it behaves exactly like Editor.
 */
using Xamarin.Forms;
namespace _melleTix.MobileApp
{
    public class EditorCustomRenderer : Editor
    {
        public EditorCustomRenderer()
        {            
        }
    }
}
