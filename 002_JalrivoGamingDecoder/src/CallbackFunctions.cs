namespace Jalrivo.Gaming.Decoder
{
    // Delegates
    public delegate void ConfigStr_Delegate(ref configString_t strValue, int index);
}
