/*
 * Declares an empty class in the ExceptionReport namespace.
 */
namespace ExceptionReport
{
    public class PlaceholderClass
    {
    }
}
