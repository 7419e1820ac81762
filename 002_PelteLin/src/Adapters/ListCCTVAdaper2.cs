/*
 * Feeds a RecyclerView with one page per CCTV camera, each page showing a LibVLC RTSP stream, a
 * title, a page counter and press-and-hold pan, tilt and zoom buttons. OnCreateViewHolder inflates
 * a DeviceViewHolder and records it in mListViewHolder. OnBindViewHolder links the holder and its
 * NodeCCTV both ways, shows only the buttons that have commands, and either restarts or stops the
 * stream depending on currentPoistion. Stopping and starting are both posted to the main looper,
 * stop after 10 ms and play after 300 ms, so a stop queued together with a play runs first. The
 * Playing and EncounteredError handlers hide loading indicators, and the minimize button reports
 * back through OnMinimizeClick.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using AndroidX.RecyclerView.Widget;
using LibVLCSharp.Platforms.Android;
using LibVLCSharp.Shared;
using PelteLin.Common;
using PelteLin.Models;
using VideoView = LibVLCSharp.Platforms.Android.VideoView;

namespace PelteLin.Adapters
{
    /// <summary>
    /// Each step that can fail is caught and written through FuncLog.LogWrite, so exceptions do not
    /// reach RecyclerView; a failed OnCreateViewHolder returns null instead of a holder.
    /// </summary>
    public class ListCCTVAdaper2 : RecyclerView.Adapter
    {
        /// <summary>
        /// Position of the chosen camera, or -1 when none is chosen; binding and the player event
        /// handlers both read it, and with -1 they treat item 0 as the only page that matters.
        /// </summary>
        public int currentPoistion = -1;

        public readonly MainActivity root;

        /// <summary>
        /// Raised at the end of each bind, with the bound NodeCCTV as sender and its adapter
        /// position as argument.
        /// </summary>
        public event EventHandler<int> OnViewHolderBind;
        /// <summary>
        /// Raised when a minimize button is released, with that page's NodeCCTV as sender and its
        /// position as argument.
        /// </summary>
        public event EventHandler<int> OnMinimizeClick;

        /// <summary>
        /// Backing list of cameras; its index is the adapter position used by binding, the page
        /// counter and the event handlers.
        /// </summary>
        public List<NodeCCTV> mListCCTV = new List<NodeCCTV>();

        /// <summary>
        /// Every holder created so far, appended in creation order and never removed, so an index
        /// here counts created holders rather than adapter positions; RecyclerView reuses these
        /// holders for different positions.
        /// </summary>
        public List<DeviceViewHolder> mListViewHolder = new List<DeviceViewHolder>();

        public bool positionChange = false;

        public Const.eWorkMode eWorkMode = Const.eWorkMode.Normal;

        public ListCCTVAdaper2(List<NodeCCTV> items)
        {
            try
            {
                // The caller's list is stored by reference, not copied, so the caller and the
                // adapter share the same items.
                mListCCTV = items;
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            try
            {
                // attachToRoot is false because RecyclerView adds the item view to the parent
                // itself.
                var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.holderCCTVMix, parent, false);

                // OnMinimize is handed to the holder so a minimize release can be reported with
                // the holder's adapter position.
                DeviceViewHolder vh = new DeviceViewHolder(itemView, OnMinimize);

                // Recorded so CCTVPlay and CCTVStop can reach every holder this adapter has made.
                mListViewHolder.Add(vh);

                return vh;
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }

            return null;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                DeviceViewHolder vh = holder as DeviceViewHolder;

                // A position outside mListCCTV throws here; the catch logs it and the holder keeps
                // its previous content.
                NodeCCTV item = mListCCTV[position];

                // Node and holder point at each other; the player event handlers reach a page's
                // progress bar through viewHolder2.
                item.viewHolder2 = vh;

                vh.NodeItem = item;

                vh.txtCCTVTitle.Text = item.cctvName;

                // The node is also stored as the video view's Tag.
                vh.videoView.Tag = item;

                #region 좌우상하 ui 업데이트
                // Each direction and zoom button is shown only when its command string differs
                // from string.Empty and is otherwise set to Gone, so it takes no layout space; a
                // camera with no PTZ commands shows no control arrows.
                if (item.commandDown != string.Empty)
                {
                    vh.btnDown.Visibility = ViewStates.Visible;
                }
                else
                {
                    vh.btnDown.Visibility = ViewStates.Gone;
                }

                if (item.commandUp != string.Empty)
                {
                    vh.btnUp.Visibility = ViewStates.Visible;
                }
                else
                {
                    vh.btnUp.Visibility = ViewStates.Gone;
                }

                if (item.commandLeft != string.Empty)
                {
                    vh.btnLeft.Visibility = ViewStates.Visible;
                }
                else
                {
                    vh.btnLeft.Visibility = ViewStates.Gone;
                }

                if (item.commandRight != string.Empty)
                {
                    vh.btnRight.Visibility = ViewStates.Visible;
                }
                else
                {
                    vh.btnRight.Visibility = ViewStates.Gone;
                }

                if (item.commandZoomIn != string.Empty)
                {
                    vh.btnZoomIn.Visibility = ViewStates.Visible;
                }
                else
                {
                    vh.btnZoomIn.Visibility = ViewStates.Gone;
                }

                if (item.commandZoomOut != string.Empty)
                {
                    vh.btnZoomOut.Visibility = ViewStates.Visible;
                }
                else
                {
                    vh.btnZoomOut.Visibility = ViewStates.Gone;
                }
                #endregion

                // The minimize button is shown on every page whatever commands the camera has.
                vh.btnMinimize.Visibility = ViewStates.Visible;

                // The page counter is one-based: position 0 of five cameras shows 1/5.
                vh.txtPage.Text = $"{position + 1}/{mListCCTV.Count}";

                // Streams play on item 0, on the chosen position, and on every page while nothing
                // is chosen; any other page is stopped. With currentPoistion 3, binding position 0
                // or 3 restarts the stream and binding position 2 stops it.
                if(currentPoistion == -1 || position==0|| position == currentPoistion)
                {
                    // Stopping first releases any player this reused holder still has from its
                    // previous binding; stop is posted at 10 ms and play at 300 ms, so they run in
                    // that order.
                    CCTVStopSub(vh);
                    CCTVPlaySub(vh);
                }
                else
                {
                    CCTVStopSub(vh);
                }

                // Raised last, so subscribers see the holder filled in and the stream start
                // already posted.
                OnViewHolderBind?.Invoke(item, position);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// No bounds check and no catch: an index past the number of created holders throws
        /// ArgumentOutOfRangeException to the caller.
        /// </summary>
        public DeviceViewHolder GetViewHolder(int pPosition)
        {
            return mListViewHolder[pPosition];
        }

        public void OnItemDismiss(int position)
        {
            try
            {
                // Only tells RecyclerView the row is gone; mListCCTV is not changed here.
                NotifyItemRemoved(position);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        public bool OnItemMove(int fromPosition, int toPosition)
        {
            try
            {
                // Reports every move as accepted without reordering mListCCTV.
                return true;
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }

            return false;
        }

        /// <summary>
        /// Stops every holder ever created, whatever position it is bound to; a holder whose player
        /// is already gone is skipped inside CCTVStopSub.
        /// </summary>
        public void CCTVStop()
        {
            try
            {
                if (mListViewHolder is not null)
                {
                    foreach (DeviceViewHolder vh in mListViewHolder)
                    {
                        CCTVStopSub(vh);
                    }
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// Restarts every created holder, stopping each before starting it, unlike binding, which
        /// plays only item 0 and the chosen page.
        /// </summary>
        public void CCTVPlay()
        {
            try
            {
                foreach (DeviceViewHolder vh in mListViewHolder)
                {
                    CCTVStopSub(vh);
                    CCTVPlaySub(vh);
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        public void CCTVStop(int pos)
        {
            try
            {
                // pos indexes mListViewHolder, so it picks a holder by creation order; an
                // out-of-range pos is caught and logged.
                CCTVStopSub(mListViewHolder[pos]);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        public void CCTVPlay(int pos)
        {
            try
            {
                // Same stop-then-play pair as binding, for one holder picked by its place in
                // mListViewHolder.
                CCTVStopSub(mListViewHolder[pos]);
                CCTVPlaySub(mListViewHolder[pos]);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// Tears down one holder's playback on the main thread 10 ms later. Nothing is posted when
        /// the holder, its view or its player is missing at call time. The posted action stops the
        /// player if it is playing, disposes the LibVLC instance and the media, detaches the
        /// position handler, pauses the player, clears it from the view and disposes it on a
        /// background task, then disposes the view and clears every reference, so the next play has
        /// to look the view up again.
        /// </summary>
        private void CCTVStopSub(DeviceViewHolder vh)
        {
            try
            {
                if (vh is not null)
                {
                    if (vh.videoView is not null)
                    {
                        if (vh.videoView.MediaPlayer is not null)
                        {
                            // Posting through a handler on the main looper lets callers on any
                            // thread stop playback while the view work still happens on the UI
                            // thread.
                            Handler handlerStop = new Handler(Looper.MainLooper);

                            Action actionStop = new Action(() =>
                            {
                                // Checked again because the holder can change during the 10 ms
                                // wait, for example when an earlier posted stop has already
                                // cleared the view.
                                if (vh.videoView is not null)
                                {
                                    if (vh.videoView.MediaPlayer.IsPlaying)
                                    {
                                        vh.videoView.MediaPlayer.Stop();
                                    }

                                    #region Dispose
                                    if (vh.mLibVLC is not null)
                                    {
                                        vh.mLibVLC.Dispose();
                                    }

                                    if (vh.media is not null)
                                    {
                                        vh.media.Dispose();
                                    }

                                    if (vh.videoView.MediaPlayer is not null)
                                    {
                                        vh.videoView.MediaPlayer.PositionChanged -= MediaPlayer_PositionChanged;
                                        vh.videoView.MediaPlayer.Pause();

                                        // 로컬 변수로 MediaPlayer 보관한 후 null 할당
                                        var toDispose = vh.videoView.MediaPlayer;
                                        vh.videoView.MediaPlayer = null;

                                        // 백그라운드에서 Dispose 실행
                                        Task.Run(() =>
                                        {
                                            // Disposing on a thread-pool task keeps the UI thread
                                            // from waiting while the native player shuts down.
                                            toDispose?.Dispose();
                                        });
                                    }

                                    if (vh.videoView is not null)
                                    {
                                        vh.videoView.Dispose();
                                    }
                                    #endregion

                                    vh.mLibVLC = null;
                                    vh.media = null;
                                    vh.videoView.MediaPlayer = null;
                                    // Cleared so a later stop finds no view and posts nothing;
                                    // CCTVPlaySub fetches the view again from ItemView.
                                    vh.videoView = null;
                                }
                            });

                            handlerStop.PostDelayed(actionStop, 10);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// Builds a fresh LibVLC, MediaPlayer and Media for the holder's NodeItem 300 ms later on
        /// the main thread and attaches the Playing and EncounteredError handlers. The 300 ms delay
        /// is longer than the 10 ms stop delay, so a stop posted just before runs first. The
        /// progress bar is shown at the start and is hidden by those handlers, or at once when the
        /// camera has no address.
        /// </summary>
        private void CCTVPlaySub(DeviceViewHolder vh)
        {
            try
            {
                if (vh is not null)
                {
                    Handler handlerPlay = new Handler(Looper.MainLooper);

                    Action actionPlay = new Action(() =>
                    {
                        NodeCCTV node = vh.NodeItem;

                        // Looked up again because CCTVStopSub disposes the holder's video view and
                        // sets the reference to null.
                        vh.videoView = vh.ItemView.FindViewById<VideoView>(Resource.Id.videoView_railway_onvif);
                        vh.videoView.Visibility = ViewStates.Visible;
                        vh.progressBar.Visibility = ViewStates.Visible;

                        // Each page gets its own LibVLC instance, which CCTVStopSub disposes
                        // together with the player.
                        vh.mLibVLC = new LibVLC();
                        vh.mMediaPlayer = new MediaPlayer(vh.mLibVLC);
                        vh.videoView.MediaPlayer = vh.mMediaPlayer;

                        // The main address is preferred and the sub address is used only when the
                        // main one is empty. A camera with neither has nothing to play: the page
                        // stays without a stream and its loading indicator goes.
                        if (node.cctvAddressMain != string.Empty)
                        {
                            vh.media = new Media(vh.mLibVLC, node.cctvAddressMain, FromType.FromLocation);
                        }
                        else if (node.cctvAddressSub != string.Empty)
                        {
                            vh.media = new Media(vh.mLibVLC, node.cctvAddressSub, FromType.FromLocation);
                        }
                        else
                        {
                            vh.progressBar.Visibility = ViewStates.Gone;
                            return;
                        }

                        MediaConfiguration mc = new MediaConfiguration();
                        mc.EnableHardwareDecoding = true;
                        mc.NetworkCaching = 333;

                        // Cameras whose type group key is NOAUDIO are played without an audio
                        // track.
                        if (node.cctvTypeNode.groupKey == "NOAUDIO")
                        {
                            vh.media.AddOption(":no-audio");
                        }
                        // Credentials are passed as RTSP options rather than inside the address.
                        vh.media.AddOption($":rtsp-user={node.cctvUserID}");
                        vh.media.AddOption($":rtsp-pwd={node.cctvUserPassword}");
                        vh.media.AddOption(":quiet");
                        // Requests RTSP over TCP instead of UDP.
                        vh.media.AddOption(":rtsp-tcp");
                        vh.media.AddOption(":rtsp-frame-buffer-size=250000");
                        vh.media.AddOption(":network-caching=1000");
                        vh.media.AddOption(":configuration");
                        vh.media.AddOption(":file-caching=500"); // 입력 버퍼가 더 빠른 비디오 출력으로 동기화됨 50ms ~ 10000ms
                        vh.media.AddOption(":clock-jitter=40"); // 네트워크 동기화 백분율, 시작 값 40 단위 %
                        vh.media.AddOption(":rtsp-timeout=1"); // 최대 연결 시간 (단위 초)
                        vh.media.AddOption(":ipv4-timeout=1000"); // 최대 연결 시간 (단위 밀리초)
                        vh.media.AddOption(":sout-x264-tune=zerolatency");

                        // Playback starts before the handlers below are attached.
                        vh.videoView.MediaPlayer.Play(vh.media);

                        // Removing each handler before adding it keeps a player from getting the
                        // same handler twice.
                        vh.videoView.MediaPlayer.Playing -= MediaPlayer_Playing;
                        vh.videoView.MediaPlayer.Playing += MediaPlayer_Playing;

                        vh.videoView.MediaPlayer.EncounteredError -= MediaPlayer_EncounteredError;
                        vh.videoView.MediaPlayer.EncounteredError += MediaPlayer_EncounteredError;
                    });

                    handlerPlay.PostDelayed(actionPlay, 300);
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// Runs when any page's player reports an error. The sender is not used, so it hides the
        /// loading indicator of item 0 and, when a page is chosen, of that page too, 200 ms later
        /// on the main thread. With currentPoistion 2, both item 0 and item 2 lose their progress
        /// bars.
        /// </summary>
        private void MediaPlayer_EncounteredError(object sender, EventArgs e)
        {
            Handler handlerViewChange = new Handler(Looper.MainLooper);

            Action actionViewChange = new Action(() =>
            {
                if (currentPoistion == -1)
                {
                    // These null checks skip items that have no holder link.
                    if (mListCCTV[0].viewHolder2 is not null)
                    {
                        mListCCTV[0].viewHolder2.progressBar.Visibility = ViewStates.Gone;
                    }
                }
                else
                {
                    if (mListCCTV[0].viewHolder2 is not null)
                    {
                        mListCCTV[0].viewHolder2.progressBar.Visibility = ViewStates.Gone;
                    }

                    if (mListCCTV[currentPoistion].viewHolder2 is not null)
                    {
                        mListCCTV[currentPoistion].viewHolder2.progressBar.Visibility = ViewStates.Gone;
                    }
                }
            });

            handlerViewChange.PostDelayed(actionViewChange, 200);
        }

        /// <summary>
        /// Same indicator hiding as the error handler, run when a player starts playing; because
        /// the sender is ignored, any page starting hides the bars of item 0 and of the chosen
        /// page.
        /// </summary>
        private void MediaPlayer_Playing(object sender, EventArgs e)
        {
            Handler handlerViewChange = new Handler(Looper.MainLooper);

            Action actionViewChange = new Action(() =>
            {
                if (currentPoistion == -1)
                {
                    if (mListCCTV[0].viewHolder2 is not null)
                    {
                        mListCCTV[0].viewHolder2.progressBar.Visibility = ViewStates.Gone;
                    }
                }
                else
                {
                    if (mListCCTV[0].viewHolder2 is not null)
                    {
                        mListCCTV[0].viewHolder2.progressBar.Visibility = ViewStates.Gone;
                    }

                    if (mListCCTV[currentPoistion].viewHolder2 is not null)
                    {
                        mListCCTV[currentPoistion].viewHolder2.progressBar.Visibility = ViewStates.Gone;
                    }
                }
            });

            handlerViewChange.PostDelayed(actionViewChange, 200);
        }

        private void MediaPlayer_PositionChanged(object sender, MediaPlayerPositionChangedEventArgs e)
        {
            Handler handlerViewChange = new Handler(Looper.MainLooper);

            Action actionViewChange = new Action(() =>
            {
                if (currentPoistion == -1)
                {
                    mListCCTV[0].viewHolder2.progressBar.Visibility = ViewStates.Gone;
                }
                else
                {
                    mListCCTV[currentPoistion].viewHolder2.progressBar.Visibility = ViewStates.Gone;
                }
            });

            handlerViewChange.PostDelayed(actionViewChange, 200);
        }

        public override int ItemCount
        {
            get
            {
                // Reports zero items when the list is null.
                if (mListCCTV is not null)
                {
                    return mListCCTV.Count;
                }
                else
                {
                    return 0;
                }
            }
        }

        public override long GetItemId(int position)
        {
            return base.GetItemId(position);
        }

        /// <summary>
        /// Returns null for a null list or for a position at or past the end; a negative position
        /// still throws.
        /// </summary>
        public NodeCCTV GetItem(int pPosition)
        {
            if (mListCCTV is not null)
            {
                if (mListCCTV.Count > pPosition)
                {
                    return mListCCTV[pPosition];
                }

                return null;
            }
            else
            {
                return null;
            }
        }

        public NodeCCTV ItemNode(int position)
        {
            // Unlike GetItem, indexes directly and throws on an out-of-range position.
            return mListCCTV[position];
        }

        /// <summary>
        /// Called by a holder when its minimize button is released; raises OnMinimizeClick with the
        /// node at that position as sender, and does nothing when there are no subscribers.
        /// </summary>
        private void OnMinimize(int position)
        {
            if (OnMinimizeClick is not null)
            {
                OnMinimizeClick(mListCCTV[position], position);
            }
        }

        /// <summary>
        /// One camera page. It finds its child views once, styles the control buttons and turns
        /// presses into PTZ commands for NodeItem. Its playback fields are filled and cleared by
        /// the adapter's CCTVPlaySub and CCTVStopSub.
        /// </summary>
        public class DeviceViewHolder : RecyclerView.ViewHolder
        {
            /// <summary>
            /// Null until CCTVPlaySub creates it; CCTVStopSub disposes it.
            /// </summary>
            public LibVLC mLibVLC;
            /// <summary>
            /// Player created with mLibVLC in CCTVPlaySub and handed to videoView; CCTVStopSub
            /// works through videoView.MediaPlayer and does not clear this field.
            /// </summary>
            public MediaPlayer mMediaPlayer;

            public CardView cardView { get; private set; }
            public LinearLayout layCardView { get; private set; }

            public TextView txtCCTVTitle { get; private set; }
            /// <summary>
            /// Settable because CCTVStopSub sets it to null and CCTVPlaySub looks it up again.
            /// </summary>
            public VideoView videoView { get; set; }
            public ProgressBar progressBar { get; set; }
            public Media media { get; set; }

            public TextView txtPage { get; private set; }
            public ImageView btnLeft { get; private set; }
            public ImageView btnRight { get; private set; }
            public ImageView btnUp { get; private set; }
            public ImageView btnDown { get; private set; }

            public ImageView btnZoomIn { get; private set; }
            public ImageView btnZoomOut { get; private set; }
            public ImageView btnMinimize { get; private set; }

            public ImageView imgActionDelete { get; private set; }

            /// <summary>
            /// Camera bound to this page; OnBindViewHolder sets it, and each button handler sends
            /// commands for it.
            /// </summary>
            public NodeCCTV NodeItem { get; set; }
            public View mItemView { get; set; }

            /// <summary>
            /// The adapter's OnMinimize, called with AdapterPosition on release.
            /// </summary>
            private Action<int> mClickMinimizeListener;

            private long mClickPressed = 0;

            /// <summary>
            /// A failed view lookup is caught and logged, which leaves the holder without the
            /// wiring that follows it.
            /// </summary>
            public DeviceViewHolder(View itemView, Action<int> ClickMinimizeListener) : base(itemView)
            {
                try
                {
                    mItemView = itemView;

                    this.cardView = itemView.FindViewById<CardView>(Resource.Id.cardView);
                    this.layCardView = itemView.FindViewById<LinearLayout>(Resource.Id.layCardView);

                    this.videoView = itemView.FindViewById<VideoView>(Resource.Id.videoView_railway_onvif);
                    this.txtCCTVTitle = itemView.FindViewById<TextView>(Resource.Id.txtCCTVTitle);
                    this.progressBar = itemView.FindViewById<ProgressBar>(Resource.Id.progressBar);
                    this.imgActionDelete = itemView.FindViewById<ImageView>(Resource.Id.imgActionDelete);

                    this.txtPage = itemView.FindViewById<TextView>(Resource.Id.textViewPage);

                    this.btnLeft = itemView.FindViewById<ImageView>(Resource.Id.buttonCameraLeft);
                    this.btnRight = itemView.FindViewById<ImageView>(Resource.Id.buttonCameraRight);
                    this.btnUp = itemView.FindViewById<ImageView>(Resource.Id.buttonCameraUp);
                    this.btnDown = itemView.FindViewById<ImageView>(Resource.Id.buttonCameraDown);
                    this.btnZoomIn = itemView.FindViewById<ImageView>(Resource.Id.buttonCameraZoomIn);
                    this.btnZoomOut = itemView.FindViewById<ImageView>(Resource.Id.buttonCameraZoomOut);
                    this.btnMinimize = itemView.FindViewById<ImageView>(Resource.Id.buttonCameraMinimize);

                    this.btnLeft.SetImageResource(Resource.Drawable.BT_cctv_l);
                    this.btnRight.SetImageResource(Resource.Drawable.BT_cctv_r);
                    this.btnUp.SetImageResource(Resource.Drawable.BT_cctv_t);
                    this.btnDown.SetImageResource(Resource.Drawable.BT_cctv_b);
                    this.btnZoomIn.SetImageResource(Resource.Drawable.BT_cctv_z_i);
                    this.btnZoomOut.SetImageResource(Resource.Drawable.BT_cctv_z_o);
                    this.btnMinimize.SetImageResource(Resource.Drawable.BT_dash_bdock);

                    // Control buttons are drawn at half opacity.
                    this.btnLeft.Alpha = 0.5f;
                    this.btnRight.Alpha = 0.5f;
                    this.btnUp.Alpha = 0.5f;
                    this.btnDown.Alpha = 0.5f;
                    this.btnZoomIn.Alpha = 0.5f;
                    this.btnZoomOut.Alpha = 0.5f;
                    this.btnMinimize.Alpha = 0.5f;

                    mClickMinimizeListener = ClickMinimizeListener;

                    // Touch is used instead of Click so each button can act on both press and
                    // release.
                    this.videoView.Touch += VideoView_Touch;
                    this.btnLeft.Touch += BtnLeft_Touch;
                    this.btnRight.Touch += BtnRight_Touch;
                    this.btnUp.Touch += BtnUp_Touch;
                    this.btnDown.Touch += BtnDown_Touch;
                    this.btnZoomIn.Touch += BtnZoomIn_Touch;
                    this.btnZoomOut.Touch += BtnZoomOut_Touch;
                    this.btnMinimize.Touch += BtnMinimize_Touch;
                }
                catch (Exception ex)
                {
                    FuncLog.LogWrite(ex);
                }
            }

            /// <summary>
            /// Vibrates on press and reports the minimize only on release, using the holder's
            /// current adapter position.
            /// </summary>
            private void BtnMinimize_Touch(object sender, View.TouchEventArgs e)
            {
                try
                {
                    try
                    {
                        if (e.Event.Action is MotionEventActions.Down)
                        {
                            FuncSystem.Vibrator(mItemView.Context, 10);
                        }
                        else if (e.Event.Action is MotionEventActions.Up)
                        {
                            mClickMinimizeListener(AdapterPosition);
                        }
                    }
                    catch (Exception ex)
                    {
                        FuncLog.LogWrite(ex);
                    }
                }
                catch (Exception ex)
                {
                    FuncLog.LogWrite(ex);
                }
            }

            /// <summary>
            /// Press-and-hold control: pressing vibrates and sends the zoom-out command, and
            /// releasing sends commandStop so the camera stops moving.
            /// </summary>
            private void BtnZoomOut_Touch(object sender, View.TouchEventArgs e)
            {
                try
                {
                    if (e.Event.Action is MotionEventActions.Down)
                    {
                        FuncSystem.Vibrator(mItemView.Context, 10);
                        FuncCCTV.CCTVPtz(this.NodeItem, this.NodeItem.commandZoomOut);
                    }
                    else if (e.Event.Action is MotionEventActions.Up)
                    {
                        FuncCCTV.CCTVPtz(this.NodeItem, this.NodeItem.commandStop);
                    }
                }
                catch (Exception ex)
                {
                    FuncLog.LogWrite(ex);
                }
            }

            /// <summary>
            /// Same press-and-hold pattern as zoom out, sending commandZoomIn on press and
            /// commandStop on release.
            /// </summary>
            private void BtnZoomIn_Touch(object sender, View.TouchEventArgs e)
            {
                try
                {
                    if (e.Event.Action is MotionEventActions.Down)
                    {
                        FuncSystem.Vibrator(mItemView.Context, 10);
                        FuncCCTV.CCTVPtz(this.NodeItem, this.NodeItem.commandZoomIn);
                    }
                    else if (e.Event.Action is MotionEventActions.Up)
                    {
                        FuncCCTV.CCTVPtz(this.NodeItem, this.NodeItem.commandStop);
                    }
                }
                catch (Exception ex)
                {
                    FuncLog.LogWrite(ex);
                }
            }

            private void VideoView_Touch(object sender, View.TouchEventArgs e)
            {
            }

            /// <summary>
            /// Tilts down while pressed; releasing sends commandStop.
            /// </summary>
            private void BtnDown_Touch(object sender, View.TouchEventArgs e)
            {
                try
                {
                    if (e.Event.Action is MotionEventActions.Down)
                    {
                        FuncSystem.Vibrator(mItemView.Context, 10);
                        FuncCCTV.CCTVPtz(this.NodeItem, this.NodeItem.commandDown);
                    }
                    else if (e.Event.Action is MotionEventActions.Up)
                    {
                        FuncCCTV.CCTVPtz(this.NodeItem, this.NodeItem.commandStop);
                    }
                }
                catch (Exception ex)
                {
                    FuncLog.LogWrite(ex);
                }
            }

            /// <summary>
            /// Tilts up while pressed; releasing sends commandStop.
            /// </summary>
            private void BtnUp_Touch(object sender, View.TouchEventArgs e)
            {
                try
                {
                    if (e.Event.Action is MotionEventActions.Down)
                    {
                        FuncSystem.Vibrator(mItemView.Context, 10);
                        FuncCCTV.CCTVPtz(this.NodeItem, this.NodeItem.commandUp);
                    }
                    else if (e.Event.Action is MotionEventActions.Up)
                    {
                        FuncCCTV.CCTVPtz(this.NodeItem, this.NodeItem.commandStop);
                    }
                }
                catch (Exception ex)
                {
                    FuncLog.LogWrite(ex);
                }
            }

            /// <summary>
            /// On release this button sends two stops: a web request to commandRightStop with 3000
            /// as its second argument, then the shared commandStop through CCTVPtz.
            /// </summary>
            private void BtnRight_Touch(object sender, View.TouchEventArgs e)
            {
                try
                {
                    if (e.Event.Action is MotionEventActions.Down)
                    {
                        FuncSystem.Vibrator(mItemView.Context, 10);
                        FuncCCTV.CCTVPtz(this.NodeItem, this.NodeItem.commandRight);
                    }
                    else if (e.Event.Action is MotionEventActions.Up)
                    {
                        FuncHttpUtilManager.GetWebRequst(this.NodeItem.commandRightStop, 3000);
                        FuncCCTV.CCTVPtz(this.NodeItem, this.NodeItem.commandStop);
                    }
                }

                catch (Exception ex)
                {
                    FuncLog.LogWrite(ex);
                }
            }

            /// <summary>
            /// Pans left while pressed; releasing sends commandStop.
            /// </summary>
            private void BtnLeft_Touch(object sender, View.TouchEventArgs e)
            {
                try
                {
                    if (e.Event.Action is MotionEventActions.Down)
                    {
                        FuncSystem.Vibrator(mItemView.Context, 10);
                        FuncCCTV.CCTVPtz(this.NodeItem, this.NodeItem.commandLeft);
                    }
                    else if (e.Event.Action is MotionEventActions.Up)
                    {
                        FuncCCTV.CCTVPtz(this.NodeItem, this.NodeItem.commandStop);
                    }
                }
                catch (Exception ex)
                {
                    FuncLog.LogWrite(ex);
                }
            }

            public void OnItemSelected()
            {
            }

            public void OnItemClear()
            {
            }
        }
    }
}
