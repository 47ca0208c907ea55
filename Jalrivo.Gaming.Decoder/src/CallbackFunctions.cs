/*
 * Declares the delegate signatures that DecoderLibWrapper.Register casts callbacks to before
 * passing them to the native decoder library.
 */
namespace Jalrivo.Gaming.Decoder
{
    // Delegates
    public delegate void ConfigStr_Delegate(ref configString_t strValue, int index);
    public delegate void ServerCmd_Delegate(ref serverCommand_t cmd);
    public delegate void String_Int_Delegate(string text, int number);
    public delegate void String_Bool_Delegate(string message, bool isError);
}
