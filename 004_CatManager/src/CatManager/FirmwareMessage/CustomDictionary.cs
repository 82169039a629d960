namespace CatManager.FirmwareMessage
{
    /// <summary>
    /// The texts of the C6747 firmware messages, looked up by their obfuscated names. The hidden
    /// texts are not held here: a lookup gives the member name.
    /// </summary>
    internal static class CustomDictionary
    {
        internal static string Lookup(ExceptionsDocDictEnum value)
        {
            return value.ToString();
        }

        internal static string Lookup(CATMessagesDictEnum value)
        {
            return value.ToString();
        }
    }

    internal enum ExceptionsDocDictEnum
    {
        c066705690b0e2670c4f7756b165be4b1,
        c27f01d8d8f2938994192ede2827ea0cb,
        c6f1ce9958a19d180156b0b773faeeab6,
        ca0555bbf0e2920b312f566882b41fe82
    }

    internal enum CATMessagesDictEnum
    {
        c33cc9093f66625dffb36b92ec8d14e57,
        c16a453f01cc720608d4e15528913d7c3,
        c92f6a7737d956e54bd015b5b9cc35b5c,
        cbd0100bb8872fea9f2037a07971c2c76,
        c8d8c9aaf943a43ea677633ca4cad8970,
        cba9b7d599e94e16cc276318f89d04877,
        ca4a85f90cbc300ad0aa2a5d7040ca5ec,
        cba192d63f70b5462750e5dbf4a32c4a4,
        c5188690737ee2ddd91e8145ddea0fb0b,
        c8813571bd04b731b2c4dd6343e3df93a,
        cf74cbb08cbb28148516e155f1912535b,
        c488c6c05e7704c81a9c924780e09c8fa,
        c3d1f58c2c1bdedbe3dc105ec8c91d90e,
        c9a6f0bd30fb2ac2f725f2fe91bce3527,
        c2b7a7666ae2c10a9b8aeb1ed62877b78,
        c2044dd4a4239b755e72a50ebf8a57489,
        cf29e19f690d435d11b8da7ebca2c2b21
    }

    // The element names of the C6747 version file (the member names are the element names):
    // root / product, root / overall version, root / part versions / cat, usb1, usb2, bootloader.
    internal enum OverallTagDictEnum { caab8395048bb035b43240cdd6cb97d0e }

    internal enum ProductTagDictEnum { cb58c11ce625ebd83fc2d09352e8d52b8 }

    internal enum VersionTagDictEnum { c0f5c6aafb53c8111bc65800a2cc65d06, c1c448cfd210835766d57121a3831a72f }

    internal enum CatTagDictEnum { c2c8cdc33832ecb42022c0e1d9061d703 }

    internal enum USB1TagDictEnum { cd5739fb7a3703dc5bc74f91c84d7eadb }

    internal enum USB2TagDictEnum { c2b14716935abc3b6a20f6b98a415315a }

    internal enum BootloaderTagDictEnum { c88c51fe4cb115e764f5275901864297b }
}
