/*
 * Declares an empty class with only a parameterless constructor and no state.
 */
namespace Weanime
{
    public class ElementRenderer
    {
        public ElementRenderer()
        {
        }
    }
}
