/*
 * Text drawn on the Aero glass frame. MainFrame only creates it (glass is never switched on), so
 * it holds nothing and its constructor calls no native code.
 */
namespace textonglass
{
    public class GlassText
    {
    }
}
