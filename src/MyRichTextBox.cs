/*
 * Adds no members, so it behaves as the RichTextBox it extends.
 */
using System.Windows.Forms;

namespace MyRichTextBoxEditor
{
    public class MyRichTextBox : RichTextBox
    {
    }
}
