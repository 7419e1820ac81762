namespace EasyPermissionsExample
{
    public partial class Resource
    {
        public partial class Id
        {
            // aapt resource value: 0x7f0a6001
            public const int btnCamera = 2131386369;
            // aapt resource value: 0x7f0a6002
            public const int txtResult = 2131386370;
        }

        public partial class Layout
        {
            // aapt resource value: 0x7f0d6001
            public const int activity_main = 2131582977;
        }
    }
}
