/*
 * Declares a class that holds only a private source string and a Label field.
 */
using Xamarin.Forms;

namespace IxraTia
{
    public class ImageLayout

    {
       private string source;
       private Label vue;

    }

   

}
