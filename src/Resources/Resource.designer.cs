// Written by hand as the Xamarin build would generate it: an id's low 16 bits are the string's place in Strings.xml

namespace PasswordSaver
{
    public partial class Resource
    {
        public partial class String
        {
            public const int fingerprintNotMatch = 0x7f050000;
        }
    }
}
