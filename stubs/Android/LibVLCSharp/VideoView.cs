// Stand-in for LibVLCSharp.Platforms.Android.VideoView: a view holding the real LibVLCSharp
// MediaPlayer (libvlc from Debian plays the stream). The player draws its frames into this view's
// memory surface; the screen print shows what it plays and how many frames it has drawn.
using System;
using System.Runtime.InteropServices;
using System.Threading;
using Android.Content;
using LibVLCSharp.Shared;

namespace LibVLCSharp.Platforms.Android
{
    public partial class VideoView : global::Android.Views.View
    {
        const int W = 320, H = 240;
        static readonly IntPtr surface = Marshal.AllocHGlobal(W * H * 4);
        static readonly MediaPlayer.LibVLCVideoLockCb lockCb = (opaque, planes) => { Marshal.WriteIntPtr(planes, surface); return IntPtr.Zero; };
        readonly MediaPlayer.LibVLCVideoDisplayCb displayCb;
        MediaPlayer player;
        int frames;

        public VideoView(Context context) : base(context) { displayCb = (opaque, picture) => Interlocked.Increment(ref frames); }

        /// <summary>Frames the player has drawn into this view.</summary>
        public int Frames => Volatile.Read(ref frames);

        public MediaPlayer MediaPlayer
        {
            get => player;
            set
            {
                player = value;
                frames = 0;
                if (player == null) return;
                player.SetVideoFormat("RV32", W, H, W * 4);
                player.SetVideoCallbacks(lockCb, null, displayCb);
            }
        }

        public override string Describe()
        {
            var mp = player;
            if (mp == null) return "(no player)";
            return "(" + mp.State.ToString().ToLowerInvariant() + (mp.Media != null ? " " + mp.Media.Mrl : "") + ", frames " + Frames + ")";
        }
    }
}
