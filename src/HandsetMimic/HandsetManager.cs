/*
 * Declares a callback that takes a focus flag and a raw-debug flag.
 */
namespace HandsetMimic
{
    public delegate void Form1FocusControlHandler(bool focus, bool rawDebugEnabled);

}
