/*
 * Declares an empty class that holds no data and defines no behavior.
 */
namespace DormeLin
{
    class MessageContinuousSampleInfo
    {
    }
}
