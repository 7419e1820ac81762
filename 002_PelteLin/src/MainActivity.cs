/*
 * Drives the main dashboard screen. It hosts one ListMainGroup fragment per group in a ViewPager2,
 * keeps the pager's page in step with the group spinner, and turns taps on unit cards into device
 * commands through DeviceControl. Startup runs in stages: OnCreate posts Init 100 ms later to load
 * gateways and notices, OnStart builds the group pages, and OnResume reloads code tables and units
 * when they are empty. Handlers share state through BeanFactory, above all Current.listMainGroup,
 * which is expected to hold the fragment of the selected page. mWorkMode switches the screen
 * between ACTION, EDIT and DELETE; card taps count only in ACTION, and the back and left buttons
 * return to it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime;
using System.Threading.Tasks;

using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using AndroidX.ViewPager2.Widget;
using static PelteLin.Adapters.ListGroupUnitAdapter;
using Process = System.Diagnostics.Process;
using Xamarin.Essentials;
using Android.Webkit;
using AndroidX.Core.App;
using PelteLin.SubActivity.Relay;
using PelteLin.SubActivity.CCTV;
using PelteLin.SubActivity.Group;
using PelteLin.Models;
using PelteLin.Common;
using PelteLin.REST;
using PelteLin.Adapters;
using Android.Views.InputMethods;
using System.Net.NetworkInformation;
using Android.Net;
using Debug = System.Diagnostics.Debug;
using Math = System.Math;
using ZXing.Mobile;
using AndroidX.RecyclerView.Widget;
using static PelteLin.SubActivity.Fragments.ListMainGroup;
using PopupMenu = AndroidX.AppCompat.Widget.PopupMenu;

namespace PelteLin
{
    [Activity(Label = "MainList", ScreenOrientation = ScreenOrientation.Portrait, Exported = true)]
    [IntentFilter(new[] { Intent.ActionMain }, DataScheme = "PelteLin", DataHost = "action")]
    public class MainActivity : AppCompatActivity, Simple.IOnLongClickListener, Simple.IOnClickListener
    {
        // Keeps the group spinner in step with swipes on the pager. Each selected page index is
        // copied into the spinner, and the fragment held in BeanFactory.Current.listMainGroup is
        // told that a page was selected. CboGroup_ItemSelected calls MovePage only when the pager
        // index differs from the spinner position, so the spinner and the pager do not drive each
        // other in a loop. Exceptions are logged and swallowed.
        public class ViewPagerCallback : ViewPager2.OnPageChangeCallback
        {
            Spinner cboGroup = null;
            /// <summary>
            /// Leaves cboGroup null; getGroupList builds its callback through the spinner overload
            /// below.
            /// </summary>
            public ViewPagerCallback() { }

            public ViewPagerCallback(Spinner spinner)
            {
                cboGroup = spinner;
            }

            public override void OnPageSelected(int position)
            {
                base.OnPageSelected(position);

                try
                {
                    FuncLog.LogWrite("ViewPager_PageSelected");
                    // Page index and spinner index name the same group, because getGroupList adds
                    // one fragment per spinner entry in the same order; page 2 on the pager
                    // selects entry 2 in the spinner.
                    cboGroup.SetSelection(position);

                    // Notifies whichever fragment BeanFactory currently holds;
                    // CboGroup_ItemSelected and RefreshList are the places in this class that
                    // reassign that shared reference.
                    BeanFactory.Current.listMainGroup.PageSelected();
                }
                catch (Exception ex)
                {
                    FuncLog.LogWrite(ex);
                }
            }
        }

        // Full-screen overlay with a message, used for longer blocking work such as logout and
        // gateway registration; txtProgressBar holds the text shown on it.
        public LinearLayout layProgressBar;
        // Smaller indicator shown around unit refreshes and device commands; the catch blocks in
        // this class hide it again after a failure.
        public ProgressBar progressBar;
        public TextView txtProgressBar;

        // Time of the last back press in Unix milliseconds, compared in OnBackPressed against a
        // 2000 ms window. It starts at 0, so the first press only shows the exit toast.
        long mBackPressed;

        // Gear button on the left: in ACTION mode it opens the settings menu, and in any other
        // mode it returns to ACTION mode.
        public ImageView mMenuLeft;
        // Right button whose icon follows mWorkMode: the refresh arrow in ACTION, a check mark in
        // EDIT and a red x in DELETE. OnResume shows it only to Operation or Manager users.
        ImageView mMenuRight;

        // Explicit refresh button; it reloads the selected page without the progress bar and
        // without restarting CCTV streams.
        ImageView btnRefresh;

        // Group selector. Entry i and pager page i refer to the same group, because getGroupList
        // builds the fragments from the spinner adapter in order.
        public Spinner mCboGroup;

        // Set to true once getGroupList has built one page per group, and to false when it falls
        // back to a single empty page.
        public bool mGetGroupList = false;

        // Created in Init and also published as BeanFactory.Current.DeviceControl. Its
        // ControlComplete event triggers a quiet refresh of the selected page.
        PelteLin.Process.DeviceControl mDeviceControl;

        // Adapter of ListMainGroup fragments. OnStop clears it and getGroupList refills it, so its
        // page count follows the group list.
        public ViewPager2Adapter mMainPagerAdapter;
        public ViewPager2 mViewPager;

        // Kept so that OnStop can unregister the callback registered by getGroupList; getGroupList
        // registers a new one on every call.
        ViewPagerCallback mPageChangeCallback;

        MobileBarcodeScanner mScanner;

        // Current list mode. OnClick ignores taps outside ACTION, and EditMode, DeleteMode and
        // ActionMode are the only places in this class that change it.
        public Const.eWorkMode mWorkMode = Const.eWorkMode.ACTION;

        // Notices fetched in Init; fnShowPopupWindow opens a window for each one that is unread
        // and has its alarm flag set.
        List<NodeNotice> mLstNotice = new List<NodeNotice>();
        // Units loaded in OnResume when the list is empty. OnPause clears it, so every resume that
        // follows a pause fetches it again.
        public List<NodeUnit> mListUnitCurrent = new List<NodeUnit>();
        // Unit of the card that was last long-pressed. MenuLong_MenuItemClick reads it when the
        // user later picks a popup item.
        NodeUnit mSelectNodeUnit = new NodeUnit();

        // False until the first OnResume, which only records it; later resumes reselect the
        // current page so that it refreshes.
        bool isFirst = false;

        // Startup. It checks whether the app must restart, inflates the layout, publishes this
        // activity in BeanFactory, prepares the progress views and the video library, posts Init,
        // and may then ask to exempt the app from battery optimization. The method is async void,
        // so the lifecycle moves on to OnStart as soon as it first awaits or returns, and
        // OnStart's group loading does not wait for it.
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            try
            {
                // Finish only marks the activity to close; the statements below still run in this
                // call.
                if (PelteLin.Common.FuncSystem.IsRestartApp(this) == true)
                    Finish();
            }
            catch (System.Exception ex)
            {
                FuncLog.LogWrite(ex);
            }

            SetContentView(Resource.Layout.Main);

            try
            {
                // Published before Init is posted, so code that reads
                // BeanFactory.Current.MainActivity gets this instance from here on.
                BeanFactory.Current.MainActivity = this;
                progressBar = FindViewById<ProgressBar>(Resource.Id.progressBar);
                layProgressBar = FindViewById<LinearLayout>(Resource.Id.layProgressBar);
                txtProgressBar = FindViewById<TextView>(Resource.Id.txtProgressBar);
                txtProgressBar.Text = $"잠시만 기다려 주세요.";

                // Initializes the LibVLCSharp core before the delayed Init runs and before any
                // pages are built.
                LibVLCSharp.Shared.Core.Initialize(null);

                // 아주 짧은 지연
                Handler handler = new Handler(Looper.MainLooper);
                // Init is posted 100 ms later on the main looper, so it runs after OnCreate has
                // returned and the content view has been set, not inside this call.
                Action action = () =>
                {
                    Init();
                };
                handler.PostDelayed(action, 100);

                // The stored value "C" marks that the user declined the prompt. Any other value,
                // including one that was never saved, lets the check run again.
                string IgnoreBatteryOptimization = FuncSystem.getPreferencesString(this, Const.eSaveKey.IgnoreBatteryOptimization.ToString());
                if (IgnoreBatteryOptimization != "C")
                {
                    PowerManager powerManager = (PowerManager)GetSystemService(Context.PowerService);

                    // The prompt appears only while Android still applies battery optimization to
                    // this package. Once the exemption is granted, this block is skipped even
                    // without the "C" marker.
                    if (powerManager.IsIgnoringBatteryOptimizations(AppInfo.PackageName) == false)
                    {
                        string text = "배터리 최적화가 되어 있으면 알람이 오지 않거나 늦게 발생됩니다. \n\n" +
                                          "어플을 \"배터리 사용량 최적화\" 목록에서 \"제외\"해야 합니다. \n\n" +
                                          "[확인] 버튼을 누른 후 시스템 알림 대화 상자가 뜨면 [허용] 을 선택해 주세요";

                        // OnCreate waits here for the user's choice; a true result means the
                        // confirm button was pressed.
                        bool confirm = await FuncLog.AlertSelectAsync(this, "알림", text, "확인", "취소");
                        if (confirm)
                        {
                            // Standard Android settings action that shows the system dialog for
                            // exempting one package; the package: URI names this app.
                            Intent intent = new Intent("android.settings.REQUEST_IGNORE_BATTERY_OPTIMIZATIONS");
                            intent.SetData(Android.Net.Uri.Parse("package:" + AppInfo.PackageName));

                            StartActivity(intent);
                        }
                        else
                        {
                            // Declining stores "C", so later launches skip the prompt. Confirming
                            // stores nothing, so if the system dialog is then refused, the
                            // question returns on the next launch.
                            FuncSystem.setPreferences(this, Const.eSaveKey.IgnoreBatteryOptimization.ToString(), "C");
                        }
                    }
                }               
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }



        // Second stage of startup, posted from OnCreate. It finds the header buttons and the
        // spinner, attaches their handlers, creates the DeviceControl, loads the gateway list into
        // BeanFactory and schedules the notice popups. Because it is async void, exceptions are
        // seen only by its own catch, which logs them and hides the progress bar.
        public async void Init()
        {
            try
            {
                // Shown when Init starts; the catch below hides it if anything fails.
                progressBar.Visibility = ViewStates.Visible;

                mMenuLeft = FindViewById<ImageView>(Resource.Id.imageViewMenuLeft);
                mMenuRight = FindViewById<ImageView>(Resource.Id.imageViewMenuRight);
                btnRefresh = FindViewById<ImageView>(Resource.Id.btnRefresh);
                // Sets the default icons. ActionMode restores the same refresh arrow on mMenuRight
                // after an edit or a delete.
                mMenuLeft.SetImageResource(Resource.Drawable.gear2);
                mMenuRight.SetImageResource(Resource.Drawable.arrow_clockwise);

                // Removing each handler before adding it keeps a single subscription if Init runs
                // again on the same views.
                mMenuLeft.Click -= BtnMenuLeft_Click;
                mMenuRight.Click -= BtnMenuRight_Click;

                mMenuLeft.Click += BtnMenuLeft_Click;
                mMenuRight.Click += BtnMenuRight_Click;

                btnRefresh.Click += BtnRefresh_Click;

                // The spinner is also looked up and wired in OnStart. The -= before += keeps the
                // handler from being attached twice, whichever of the two runs first.
                mCboGroup = FindViewById<Spinner>(Resource.Id.cboGroup);
                mCboGroup.ItemSelected -= CboGroup_ItemSelected;
                mCboGroup.ItemSelected += CboGroup_ItemSelected;

                // One DeviceControl serves every command sent from OnClick; its ControlComplete
                // handler refreshes the selected page when a command finishes.
                mDeviceControl = new PelteLin.Process.DeviceControl(this);
                BeanFactory.Current.DeviceControl = mDeviceControl;
                mDeviceControl.ControlComplete += MDeviceControl_ControlComplete;

                // The gateway list is read later by the left menu, for the IR learning and network
                // items, and by the AUTO_MODE branch of OnClick, which looks gateways up by MAC
                // address.
                List<NodeGateway> listGateway = await DMLGateway.GetListAsync();
                BeanFactory.Current.listGateway = listGateway;

                Handler handler = new Handler(Looper.MainLooper);
                // Notices are fetched in a further step posted 100 ms later and shown as soon as
                // they arrive.
                Action action = async () =>
                {
                    // 알림 공지
                    mLstNotice = await DMLNotice.GetNoticeListAsync();
                    fnShowPopupWindow();
                };
                handler.PostDelayed(action, 100);

            }
            catch(Exception ex)
            {
                FuncLog.LogWrite(ex);
                progressBar.Visibility = ViewStates.Gone;
            }    
        }

        // Runs the same quiet refresh as ControlComplete: no progress bar and no CCTV restart.
        private async void BtnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                await RefreshList(false,false);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        // Runs on each return to the screen. It shows or hides the right menu by role and reloads
        // the code tables and the unit list when they are empty. On every resume after the first,
        // it also posts a spinner reselection that refreshes the current page.
        protected override async void OnResume()
        {
            base.OnResume();

            try
            {
                if (PelteLin.Common.FuncSystem.IsRestartApp(this) == true)
                    Finish();

                // Only Operation or Manager users get the right menu, which holds add, edit and
                // delete. mMenuRight can still be null on the first resume, because Init runs from
                // a posted action.
                if (BeanFactory.User.UserAuth.Operation || BeanFactory.User.UserAuth.Manager)
                {
                    if (mMenuRight != null)
                        mMenuRight.Visibility = ViewStates.Visible;
                }
                else if (mMenuRight != null)
                    mMenuRight.Visibility = ViewStates.Gone;

                // Both code dictionaries are reloaded together when either one is missing or
                // empty. For example, listCode with 30 entries and an empty listCodeGroup reloads
                // both.
                if (BeanFactory.Info.listCode == null || BeanFactory.Info.listCodeGroup == null ||
                    BeanFactory.Info.listCode.Count <= 0 || BeanFactory.Info.listCodeGroup.Count <= 0)
                {
                    BeanFactory.Info.listCode = DMLInfo.CodeDictionary("", false);
                    BeanFactory.Info.listCodeGroup = DMLInfo.CodeDictionaryGroup("", "", "", false);
                }

                // OnPause clears this list, so the condition holds after every pause and the units
                // are fetched on each resume.
                if (mListUnitCurrent == null || mListUnitCurrent.Count <= 0)
                    mListUnitCurrent = await DMLStore.GetListUnitAsync("", "", "", "", 3);                        

                if (mMainPagerAdapter != null)
                {
                    int count = mMainPagerAdapter.ItemCount;

                    if (count > 0)
                    {

                        var fragment = mMainPagerAdapter.GetItem(mViewPager.CurrentItem);
                        var listMainGroup = (PelteLin.SubActivity.Fragments.ListMainGroup)fragment;
                    }
                }

                // The first resume ends here and leaves page selection to getGroupList, which
                // OnStart calls.
                if (isFirst == false)
                {
                    isFirst = true;
                    return;
                }

                // The pager index is captured now and written back to the spinner 100 ms later.
                // That lets CboGroup_ItemSelected stop CCTV, leave edit mode and refresh the page.
                // A pos of 0 selects the first group.
                if(BeanFactory.Current.listMainGroup != null)
                {
                    Handler handler = new Handler(Looper.MainLooper);
                    int pos = mViewPager.CurrentItem;
                    Action action = () =>
                    {
                        if (pos != 0)
                            mCboGroup.SetSelection(pos);
                        else
                            mCboGroup.SetSelection(0);
                    };
                    handler.PostDelayed(action, 100);
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        // Shows one modal dialog for each unread notice whose alarm flag is set, each holding a
        // WebView that loads the notice URL. Closing a dialog marks its notice read in memory. The
        // read state is sent through DMLNotice.NoticeRead, keyed by the notice timestamp, only
        // when the confirm box is ticked.
        private void fnShowCustomAlertDialog()
        {
            try
            {
                foreach (var notice in mLstNotice)
                {
                    if (notice.readYN == false && notice.alarmYN)
                    {
                        // Inflated without a parent; the dialog becomes the view's parent through
                        // SetView.
                        var customView = LayoutInflater.Inflate(Resource.Layout.custom_alert_dialog, null);

                        var dialog = new Android.App.AlertDialog.Builder(this).Create();
                        dialog.SetView(customView);
                        // Touches outside the dialog do not close it, so the close button and its
                        // read handling are the way out.
                        dialog.SetCanceledOnTouchOutside(false);

                        var btnClose = customView.FindViewById<Button>(Resource.Id.alertBtnClose);
                        var chkConfirm = customView.FindViewById<CheckBox>(Resource.Id.alertCheckConfirm);
                        TextView alertTitle = (TextView)customView.FindViewById(Resource.Id.alertTitle);

                        alertTitle.Text = notice.title;

                        // WebView 설정
                        var webView = (WebView)customView.FindViewById(Resource.Id.alertWebView);                        
                        // A plain WebViewClient keeps navigation inside this WebView instead of
                        // handing links to another app. JavaScript and DOM storage are enabled for
                        // the notice page.
                        webView.SetWebViewClient(new WebViewClient());
                        WebSettings webSettings = webView.Settings;
                        webSettings.JavaScriptEnabled = true;
                        webSettings.DomStorageEnabled = true; // localStorage API 허용

                        webView.LoadUrl(notice.url);
                        webView.Settings.SetLayoutAlgorithm(WebSettings.LayoutAlgorithm.Normal);

                        // 이벤트 핸들러는 UI 스레드에서
                        btnClose.Click += (sender, e) =>
                        {
                            // 닫기 (X) 버튼을 눌러도 닫기 상태에 대한 수정이 필요할 경우
                            notice.readYN = true;
                            // readYN is set first, so the in-memory list treats the notice as read
                            // whether or not the box is ticked; the server record changes only
                            // when it is ticked.
                            if (chkConfirm.Checked)
                            {
                                DMLNotice.NoticeRead(notice.noticeDTTM);
                            }

                            dialog.Dismiss();
                        };

                        dialog.Show();
                    }
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        // Popup version of the notice display, used by Init. For each unread notice with its alarm
        // flag set, it opens a PopupWindow sized to 90 percent of the screen and centred on the
        // main layout. Several qualifying notices open several windows, one over another. The
        // close button follows the same read rules as the dialog version above.
        private void fnShowPopupWindow()
        {
            try
            {
                DisplayMetrics displayMetrics = Resources.DisplayMetrics;
                // Raw display pixels; the popup size below is derived from them.
                int width = displayMetrics.WidthPixels;
                int height = displayMetrics.HeightPixels;

                LinearLayout mainLayout = (LinearLayout)this.FindViewById(Resource.Id.layMain);

                foreach (var notice in mLstNotice)
                {
                    if (notice.readYN == false && notice.alarmYN)
                    {

                        var popupView = View.Inflate(this, Resource.Layout.custom_popup, null);

                        // Sizes are truncated to int: on a 1080 x 2340 screen the window is 972 x
                        // 2106 pixels.
                        PopupWindow popup = new PopupWindow(popupView, (int)(width*0.9), (int)(height*0.9), true);
                        popup.ShowAtLocation(mainLayout, GravityFlags.Center, 0, 0);
                        popup.Touchable = true;
                        // Outside touches do not dismiss the window, which leaves the close button
                        // as the exit.
                        popup.OutsideTouchable = false;
                        popup.Focusable = false;

                        var webView = (WebView)popupView.FindViewById(Resource.Id.alertWebView);


                        webView.Settings.JavaScriptEnabled = true; //웹뷰 자바스크립트 실행가능            
                        webView.LoadUrl(notice.url); //웹뷰에 표시할 웹사이트 주소, 웹뷰 시작
                        // The WebChromeClient handles browser-level features such as page dialogs,
                        // and the WebViewClient keeps links inside the view.
                        webView.SetWebChromeClient(new WebChromeClient());
                        webView.SetWebViewClient(new WebViewClient());
                        webView.Settings.JavaScriptEnabled = true;


                        // 이벤트 핸들러는 UI 스레드에서
                        var btnClose = popupView.FindViewById<Button>(Resource.Id.alertBtnClose);
                        var chkConfirm = popupView.FindViewById<CheckBox>(Resource.Id.alertCheckConfirm);
                        // Marks the notice read in memory, records that on the server only when
                        // the confirm box is ticked, then dismisses this notice's window.
                        btnClose.Click += (sender, e) =>
                        {
                            // 닫기 (X) 버튼을 눌러도 닫기 상태에 대한 수정이 필요할 경우
                            notice.readYN = true;
                            if (chkConfirm.Checked)
                            {
                                DMLNotice.NoticeRead(notice.noticeDTTM);
                            }

                            popup.Dismiss();
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        // Back key. Outside ACTION mode it only leaves edit or delete mode. With auto-login on, a
        // second press within two seconds ends the app. Without auto-login, a logging-out message
        // is shown and the screen is replaced by the login activity after a 100 ms delay.
        public override async void OnBackPressed()
        {
            try
            {
                // Back first cancels edit or delete mode. ActionMode restores the refresh icon and
                // returns the fragment to normal mode.
                if (mWorkMode != Const.eWorkMode.ACTION)
                {
                    await ActionMode();
                    return;
                }

                if (BeanFactory.User.AutoLogin == true)
                {
                    // Double-press window, traced: a press at 10,000 ms stores 10,000. A second
                    // press at 11,500 passes (12,000 > 11,500) and exits. A press at 12,500
                    // instead shows the toast again and starts a new window.
                    if (mBackPressed + 2000 > FuncDateTime.DateTimeToUnixTimeStamp1000milisecond(DateTime.Now))
                    {
                        base.OnBackPressed();
                        try
                        {
                            // Sends the task to the background and then kills this process, so the
                            // app closes fully instead of returning to an earlier activity.
                            MoveTaskToBack(true);
                            Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
                            Finish();
                        }
                        catch (Exception ex)
                        {
                            FuncLog.LogWrite(ex);
                        }
                    }
                    else
                        FuncLog.ToastShort(this, "뒤로가기를 한번 더 누르시면 종료됩니다.");

                    // The timestamp is updated after every press handled in this branch, so each
                    // toast starts a new two-second window.
                    mBackPressed = FuncDateTime.DateTimeToUnixTimeStamp1000milisecond(DateTime.Now);
                    return;
                }
                else
                {
                    // Without auto-login, back acts as sign-out. The overlay message is shown now,
                    // and the posted action opens Login, finishes this activity and hides the
                    // overlay.
                    txtProgressBar.Text = $"로그아웃 중입니다.";
                    layProgressBar.Visibility = ViewStates.Visible;

                    // 아주 짧은 지연
                    Handler handler = new Handler(Looper.MainLooper);

                    Action action = () =>
                    {
                        Intent intent = new Intent(this, typeof(PelteLin.SubActivity.User.Login));
                        StartActivityForResult(intent, 0);
                        Finish();

                        layProgressBar.Visibility = ViewStates.Gone;
                    };

                    handler.PostDelayed(action, 100);
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
                layProgressBar.Visibility = ViewStates.Gone;
            }
        }

        // Clearing the unit list makes the next OnResume fetch it again. CCTV playback in the
        // current page is stopped before the base call.
        protected override void OnPause()
        {
            mListUnitCurrent.Clear();

            if (BeanFactory.Current.listMainGroup != null)
                BeanFactory.Current.listMainGroup.CCTVStop(true);

            base.OnPause();
        }

        // Each start handles notification extras and then rebuilds the group pages. The extras
        // carry the user, group and CCTV ids of a notification. A user id that differs from the
        // signed-in user sends the app to LoadingActivity with the same ids and auto-login turned
        // off. Group and CCTV ids are stored in BeanFactory.NotificationInfo, where getGroupList
        // uses the group id to open that page.
        protected override async void OnStart()
        {
            base.OnStart();

            try
            {
                if (PelteLin.Common.FuncSystem.IsRestartApp(this) == true)
                    Finish();

                // Looked up again here because OnStart can run before the posted Init has found
                // the spinner; -= then += keeps one subscription.
                mCboGroup = FindViewById<Spinner>(Resource.Id.cboGroup);
                mCboGroup.ItemSelected -= CboGroup_ItemSelected;
                mCboGroup.ItemSelected += CboGroup_ItemSelected;

                string userid = string.Empty;
                string groupid = string.Empty;
                string cctvid = string.Empty;

                if (Intent.Extras != null)
                {
                    userid = Intent.Extras.GetString("notify_user_id");
                    groupid = Intent.Extras.GetString("notify_group_id");
                    cctvid = Intent.Extras.GetString("notify_cctv_id");

                    // Switching users: a notification for another account is passed on to
                    // LoadingActivity with ClearTop, auto-login is turned off, and this activity
                    // is finished.
                    if (userid != null && userid != string.Empty && BeanFactory.User.UserID != userid)
                    {
                        string nUserid = FuncSystem.getPreferencesString(this, Const.eSaveKey.USER_ID.ToString());
                        string nUserpw = FuncSystem.getPreferencesString(this, Const.eSaveKey.USER_PASSWORD.ToString());

                        BeanFactory.User.AutoLogin = false;
                        
                        Intent intent = new Intent(this, typeof(LoadingActivity));
                        intent.AddFlags(ActivityFlags.ClearTop);
                        intent.PutExtra("notify_user_id", userid);
                        intent.PutExtra("notify_group_id", groupid);
                        intent.PutExtra("notify_cctv_id", cctvid);
                        StartActivityForResult(intent, 0);
                        Finish();
                    }

                    // Non-empty ids overwrite what is stored; an empty or missing extra leaves the
                    // previous NotificationInfo value in place.
                    groupid = Intent.Extras.GetString("notify_group_id");
                    if (groupid != null && groupid != string.Empty)
                        BeanFactory.NotificationInfo.group_id = groupid;

                    cctvid = Intent.Extras.GetString("notify_cctv_id");
                    if (cctvid != null && cctvid != string.Empty)
                        BeanFactory.NotificationInfo.cctv_id = cctvid;

                    // 이벤트 정보를 초기화 해준다.
                    Intent.PutExtra("notify_user_id", "");
                    Intent.PutExtra("notify_group_id", "");
                    Intent.PutExtra("notify_cctv_id", "");
                }

                // Rebuilds the spinner and pages on every start, since OnStop empties the pager
                // adapter.
                await getGroupList();
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        // Mirrors OnStart. It stops CCTV, empties the pager adapter and unregisters the page
        // callback, so the next OnStart can rebuild everything through getGroupList without
        // duplicate pages or callbacks.
        protected override void OnStop()
        {
            if (BeanFactory.Current.listMainGroup != null)
                BeanFactory.Current.listMainGroup.CCTVStop(true);

            if (mMainPagerAdapter != null)
                mMainPagerAdapter.Clear();

            if (mViewPager != null)
            {
                if (mPageChangeCallback != null)
                {
                    mViewPager.UnregisterOnPageChangeCallback(mPageChangeCallback);
                    mPageChangeCallback = null;
                }
                // Reattaches the cleared adapter, so the pager shows no pages until getGroupList
                // refills it.
                mViewPager.Adapter = mMainPagerAdapter;
            }

            base.OnStop();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Android.Content.Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
        }

        // DeviceControl raises this after a command. The page for the spinner's selection is
        // reloaded quietly, without the progress bar or a CCTV restart.
        private async void MDeviceControl_ControlComplete(object sender, bool e)
        {            
            await RefreshList(false,false);
        }

        // Tap on a unit card. Taps count only in ACTION mode. Display-only unit types return
        // silently, and unconnected boards, timed-out UNIT485 units and expired units get an alert
        // instead of a command. The remaining types go through a switch that sends a command
        // through DeviceControl, asks for a value first, or opens a settings screen. For most
        // command types a set isUseConfirm moves the command behind a confirm dialog. A successful
        // command redraws the card at NodeItem.position.
        public async void OnClick(RecyclerView.ViewHolder viewHolder)
        {
            try
            {
                if (mWorkMode != Const.eWorkMode.ACTION)
                    return;

                // Used only by the LSLV_G100 / WANGJO_RELAY8 / RM_5C2 branch, to schedule a full
                // refresh after the command's wait time.
                Handler handler = new Handler(Looper.MainLooper);                

                Intent intent;
                DeviceViewHolder deviceHolder = (DeviceViewHolder)viewHolder;

                // Published in BeanFactory as the card that was last tapped.
                BeanFactory.Current.deviceViewHolder = deviceHolder;

                // Taken from the pager's current page at tap time. The dialog callbacks below
                // capture this fragment, so a confirmed command redraws the card in the page where
                // it was tapped.
                var fragment = mMainPagerAdapter.GetItem(mViewPager.CurrentItem);
                var listMainGroup = (PelteLin.SubActivity.Fragments.ListMainGroup)fragment;

                // These types have no tap action. Returning before the vibration means only
                // actionable cards give haptic feedback.
                if (deviceHolder.NodeItem.eUnitType == Const.eUnitType.BLANK || deviceHolder.NodeItem.eUnitType == Const.eUnitType.NONE ||
                    deviceHolder.NodeItem.eUnitType == Const.eUnitType.ADD || deviceHolder.NodeItem.eUnitType == Const.eUnitType.WIND_DIRECTION ||
                    deviceHolder.NodeItem.eUnitType == Const.eUnitType.TX_R4_16 || deviceHolder.NodeItem.eUnitType == Const.eUnitType.WIND_SPEED ||
                    deviceHolder.NodeItem.eUnitType == Const.eUnitType.FX_R4 || deviceHolder.NodeItem.eUnitType == Const.eUnitType.PR_3000_FXJT_N01 ||
                    deviceHolder.NodeItem.eUnitType == Const.eUnitType.PR_3000_FSJT_N01)
                    return;

                FuncSystem.Vibrator(this, 20);

                // The checks run in order: board connection, then UNIT485 timeout, then expiry.
                // The first failure shows its alert and nothing is sent.
                if (deviceHolder.NodeItem.isConnectionState == false)
                {
                    FuncLog.Alert(this, "접속되지 않은 보드는 제어 할 수 없습니다.");
                    return;
                }

                if (deviceHolder.NodeItem.eUnitLocation == Const.eUnitLocation.UNIT485)
                {
                    if (deviceHolder.NodeItem.isTimeOut == true)
                    {
                        FuncLog.Alert(this, "접속되지 않은 기기는 제어 할 수 없습니다.");
                        return;
                    }
                }

                if(deviceHolder.NodeItem.isValidationOfExpiration == false)
                {
                    FuncLog.Alert(this, "사용 기한이 종료 되었습니다.");
                    return;
                }

                // One builder serves every branch. Each branch sets its message and buttons, then
                // replaces the placeholder dialog created below with a fresh Create, because the
                // builder's settings are applied when Create is called.
                var alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                alert.SetTitle(string.Format("{0}", "권한 확인"));

                Android.App.Dialog dialog = alert.Create();

                switch (deviceHolder.NodeItem.eUnitType)
                {
                    // Relay. When io_toggle_time is above 0, the prompt asks whether to send a
                    // signal to the unit. Otherwise it names the state the relay will move to: a
                    // relay that is on offers stateOffDesc.
                    case Const.eUnitType.RELAY:
                        {
                            if (deviceHolder.DataNodeUnit.isUseConfirm)
                            {
                                if (deviceHolder.DataNodeUnit.io_toggle_time > 0)
                                    alert.SetMessage(string.Format("{0}에 신호를 전달 하시겠습니까?", deviceHolder.DataNodeUnit.unit_name));
                                else
                                    alert.SetMessage(string.Format("{0}의 {1} 하시겠습니까?", deviceHolder.DataNodeUnit.unit_name, deviceHolder.DataNodeUnit.isRelayState ? deviceHolder.DataNodeUnit.stateOffDesc : deviceHolder.DataNodeUnit.stateOnDesc));
                                alert.SetNegativeButton("취소", (senderAlert, args) =>
                                {
                                    return;
                                });

                                alert.SetPositiveButton("확인", (senderAlert, args) =>
                                {
                                    // Only a true result from ProcessPower redraws the card.
                                    if (mDeviceControl.ProcessPower(deviceHolder.DataNodeUnit, 1000, false, true, this))
                                    {
                                        listMainGroup.mListGroupUnitAdapter.NotifyItemChanged(deviceHolder.NodeItem.position);
                                    }
                                });

                                dialog = alert.Create();
                                dialog.Show();
                            }
                            else
                            {
                                if (mDeviceControl.ProcessPower(deviceHolder.DataNodeUnit, 1000, false, true, this))
                                {
                                    listMainGroup.mListGroupUnitAdapter.NotifyItemChanged(deviceHolder.NodeItem.position);
                                }
                            }
                        }
                        break;
                    // IR send: the progress bar is shown before ProcessIR, and this branch does
                    // not redraw the card.
                    case Const.eUnitType.IR:
                        if (deviceHolder.DataNodeUnit.isUseConfirm)
                        {
                            alert.SetMessage(string.Format("{0}의 실행 하시겠습니까?", deviceHolder.DataNodeUnit.unit_name));
                            alert.SetNegativeButton("취소", (senderAlert, args) =>
                            {
                                return;
                            });

                            alert.SetPositiveButton("확인", (senderAlert, args) =>
                            {
                                progressBar.Visibility = ViewStates.Visible;
                                mDeviceControl.ProcessIR(deviceHolder.DataNodeUnit, 1000, true, false, this);
                            });

                            dialog = alert.Create();
                            dialog.Show();
                        }
                        else
                        {
                            progressBar.Visibility = ViewStates.Visible;
                            mDeviceControl.ProcessIR(deviceHolder.DataNodeUnit, 1000, true, false, this);
                        }
                        
                        break;
                    // Single-channel IR follows the relay pattern: ProcessUnitIR_CH1 runs directly
                    // or from the confirm button, and the card is redrawn on success.
                    case Const.eUnitType.IR_1CH:
                        if (deviceHolder.DataNodeUnit.isUseConfirm)
                        {
                            alert.SetMessage(string.Format("{0}의 실행 하시겠습니까?", deviceHolder.DataNodeUnit.unit_name));
                            alert.SetNegativeButton("취소", (senderAlert, args) =>
                            {
                                return;
                            });

                            alert.SetPositiveButton("확인", (senderAlert, args) =>
                            {
                                if (mDeviceControl.ProcessUnitIR_CH1(deviceHolder.DataNodeUnit, 1000, false, true, this))
                                {
                                    listMainGroup.mListGroupUnitAdapter.NotifyItemChanged(deviceHolder.NodeItem.position);
                                }
                            });

                            dialog = alert.Create();
                            dialog.Show();
                        }
                        else
                        {
                            if (mDeviceControl.ProcessUnitIR_CH1(deviceHolder.DataNodeUnit, 1000, false, true, this))
                            {
                                listMainGroup.mListGroupUnitAdapter.NotifyItemChanged(deviceHolder.NodeItem.position);
                            }
                        }

                        break;
                    // External device action. The prompt names both the unit and its
                    // ir_action_name, and in the confirmed path a failed ProcessExt hides the
                    // progress bar again.
                    case Const.eUnitType.EXT:
                        if (deviceHolder.DataNodeUnit.isUseConfirm)
                        {
                            alert.SetMessage(string.Format("{0} - {1}을(를) 실행 하시겠습니까?", deviceHolder.DataNodeUnit.unit_name, deviceHolder.DataNodeUnit.ir_action_name));
                            alert.SetNegativeButton("취소", (senderAlert, args) =>
                            {
                                return;
                            });

                            alert.SetPositiveButton("확인", (senderAlert, args) =>
                            {
                                progressBar.Visibility = ViewStates.Visible;

                                if (mDeviceControl.ProcessExt(deviceHolder.DataNodeUnit, 1000, true, false, this))
                                {
                                    listMainGroup.mListGroupUnitAdapter.NotifyItemChanged(deviceHolder.NodeItem.position);
                                }
                                else
                                {
                                    progressBar.Visibility = ViewStates.Gone;
                                }
                            });

                            dialog = alert.Create();
                            dialog.Show();
                        }
                        else
                        {
                            if (mDeviceControl.ProcessExt(deviceHolder.DataNodeUnit, 1000, false, true, this))
                            {
                                listMainGroup.mListGroupUnitAdapter.NotifyItemChanged(deviceHolder.NodeItem.position);
                            }
                        }                        

                        break;
                    // Plain sensors have no tap action.
                    case Const.eUnitType.SENSOR:
                        break;
                    // Only an environment sensor whose purpose code is SUPPLY and whose function
                    // is 2 has a tap action: resetting accumulated flow data. It always goes
                    // through a dialog, whatever isUseConfirm says. INIT_SENS is sent with
                    // iUnit_id - 90 (unit 92 sends 2) and a 10000 ms wait.
                    case Const.eUnitType.ENVIRONMENT_SENSOR:
                        if (deviceHolder.DataNodeUnit.nodePurpose.codeValue == PelteLin.Common.Const.eEnvironmentSensor.SUPPLY.ToString())
                        {
                            if (deviceHolder.DataNodeUnit.function == 2)
                            {
                                alert.SetMessage(string.Format("{0}의 유량 누적 데이터를 초기화 하시겠습니까?", deviceHolder.DataNodeUnit.unit_name));
                                alert.SetNegativeButton("취소", (senderAlert, args) =>
                                {
                                    return;
                                });
                                alert.SetPositiveButton("확인", (senderAlert, args) =>
                                {
                                    mDeviceControl.CommandControlller(deviceHolder.DataNodeUnit,
                                        Const.eCMDPowerController.INIT_SENS, deviceHolder.DataNodeUnit.iUnit_id - 90, 0, 10000, true, true, this);
                                });

                                dialog = alert.Create();
                                dialog.Show();
                            }
                        }
                        break;
                    // Writable register units. The purpose code is first parsed into
                    // eUnitV485Action; a code that is not an enum name makes Enum.Parse throw, and
                    // the outer catch logs it. BUTTON units toggle their register between 0 and 1,
                    // and other purposes prompt for a number to write.
                    case Const.eUnitType.V_485:
                    case Const.eUnitType.V_485_SAVE:
                    case Const.eUnitType.V_485_2:
                    case Const.eUnitType.V_485_SAVE_2:
                        {
                            NodeUnit nodeUnit = deviceHolder.DataNodeUnit;

                            Const.eUnitV485Action actionPurpose = (PelteLin.Common.Const.eUnitV485Action)Enum.Parse(typeof(PelteLin.Common.Const.eUnitV485Action), nodeUnit.nodePurpose.codeValue);

                            if (nodeUnit.nodePurpose.codeValue == Const.eUnitV485Action.BUTTON.ToString())
                            {
                                if (deviceHolder.DataNodeUnit.isUseConfirm)
                                {
                                    // The prompt names the state being switched to: a register at
                                    // 0 shows stateOnDesc, and any other value shows stateOffDesc.
                                    alert.SetMessage(string.Format("{0}의 {1} 하시겠습니까?",
                                        nodeUnit.unit_name,
                                        nodeUnit.reg_val == 0 ? deviceHolder.DataNodeUnit.stateOnDesc : deviceHolder.DataNodeUnit.stateOffDesc));
                                    alert.SetNegativeButton("취소", (senderAlert, args) =>
                                    {
                                        return;
                                    });

                                    alert.SetPositiveButton("확인", (senderAlert, args) =>
                                    {
                                        // Command and value come from the unit's SETTING entry.
                                        // codeValue is formatted with iUnit_id, and codeValue2
                                        // with "1" when reg_val is 0 and with "0" otherwise.
                                        var ctrl = nodeUnit.ctrl485ControlCommand.Find(i => i.subKey == Const.eCtrl485Command.SETTING.ToString());
                                        string cmd = string.Format(ctrl.codeValue, nodeUnit.iUnit_id);
                                        string value = string.Format(ctrl.codeValue2, "0");
                                        if (nodeUnit.reg_val == 0)
                                            value = string.Format(ctrl.codeValue2, "1");

                                        mDeviceControl.CommandControl485(nodeUnit.mac_address, nodeUnit.iUnit_id, cmd, value);
                                    });

                                    dialog = alert.Create();
                                    dialog.Show();
                                }
                                else
                                {
                                    // The direct path builds the same strings. When no SETTING
                                    // entry exists, Find returns null and the resulting exception
                                    // is logged by the outer catch.
                                    var ctrl = nodeUnit.ctrl485ControlCommand.Find(i => i.subKey == Const.eCtrl485Command.SETTING.ToString());
                                    string cmd = string.Format(ctrl.codeValue, nodeUnit.iUnit_id);
                                    string value = string.Format(ctrl.codeValue2, "0");
                                    if (nodeUnit.reg_val == 0)
                                        value = string.Format(ctrl.codeValue2, "1");

                                    if (mDeviceControl.CommandControl485(nodeUnit.mac_address, nodeUnit.iUnit_id, cmd, value))
                                    {
                                    }
                                }
                            }
                            else
                            {
                                // Other purposes ask for a number, starting from the current
                                // reg_val. The accepted range is -32765 to 65535: entering 1200
                                // writes string.Format(codeValue2, "1200"), while 70000 only shows
                                // a toast.
                                var enteredValue = await FuncWidgets.AlertNumberAsync(this, "데이터 등록", $"{nodeUnit.unit_name}의 데이터를 등록 하시겠습니까?",
                                    -32765, 65535, nodeUnit.reg_val);

                                if (enteredValue >= -32765 && enteredValue <= 65535)
                                {
                                    var ctrl = nodeUnit.ctrl485ControlCommand.Find(i => i.subKey == Const.eCtrl485Command.SETTING.ToString());
                                    string cmd = string.Format(ctrl.codeValue, nodeUnit.iUnit_id);
                                    string value = string.Format(ctrl.codeValue2, enteredValue.ToString());

                                    if (mDeviceControl.CommandControl485(nodeUnit.mac_address, nodeUnit.iUnit_id, cmd, value))
                                    {

                                    }
                                }
                                else
                                {
                                    FuncLog.ToastLong(this, "-32765 ~ 65535 까지만 입력이 가능합니다.");
                                }
                            }
                        }
                        break;
                    // Two-word register. The prompt starts from reg_val_2word and accepts values
                    // between -2,000,000,000 and 2,000,000,000. The value is sent as its plain
                    // decimal text, not through codeValue2, and the progress bar is hidden again
                    // if the send fails.
                    case Const.eUnitType.V_485_LEN2:
                        {
                            NodeUnit nodeUnit = deviceHolder.DataNodeUnit;

                            var enteredValue = await FuncWidgets.AlertNumberAsync(this, "데이터 등록", $"{nodeUnit.unit_name}의 데이터를 등록 하시겠습니까?",
                                -2000000000, 2000000000, nodeUnit.reg_val_2word);

                            if (enteredValue >= -2000000000 && enteredValue <= 2000000000)
                            {
                                var ctrl = nodeUnit.ctrl485ControlCommand.Find(i => i.subKey == Const.eCtrl485Command.SETTING.ToString());
                                string cmd = string.Format(ctrl.codeValue, nodeUnit.iUnit_id);
                                string value = enteredValue.ToString();

                                progressBar.Visibility = ViewStates.Visible;
                                if (mDeviceControl.CommandControl485(nodeUnit.mac_address, nodeUnit.iUnit_id, cmd, value))
                                {

                                }
                                else
                                {
                                    progressBar.Visibility = ViewStates.Gone;
                                }
                            }
                            else
                            {
                                FuncLog.ToastLong(this, "-2000000000 ~ 2000000000 까지만 입력이 가능합니다.");
                            }
                        }
                        break;
                    // Opens a settings screen instead of sending a command, but only for LORA_GW
                    // firmware at version 8.61 or later and only for Operation or Manager users;
                    // with firm_ver_f at 8.60 the tap does nothing. This type shares the
                    // SettingFOX_8300R1 screen.
                    case Const.eUnitType.CONOTEC_TEMP_HUMI:
                        if (deviceHolder.DataNodeUnit.eFirmwareVersionType == Const.eFirmwareType.LORA_GW && deviceHolder.DataNodeUnit.firm_ver_f >= 8.61)
                        {
                            if (BeanFactory.User.UserAuth.Operation || BeanFactory.User.UserAuth.Manager)
                            {
                                intent = new Intent(this, typeof(PelteLin.SubActivity.Unit485.SettingFOX_8300R1));
                                intent.PutExtra("mac_address", deviceHolder.DataNodeUnit.mac_address);
                                intent.PutExtra("unit_type", deviceHolder.DataNodeUnit.unit_type);
                                intent.PutExtra("unit_name", deviceHolder.DataNodeUnit.unit_name);
                                intent.PutExtra("unit_id", deviceHolder.DataNodeUnit.unit_id);
                                intent.PutExtra("start_address", deviceHolder.DataNodeUnit.req_start_address.ToString());
                                StartActivityForResult(intent, 0);
                            }                                
                        }
                        break;
                    // Same firmware and role gate as above, opening the SettingFOX_2001CC screen.
                    case Const.eUnitType.CONOTEC_TEMP:
                        if (deviceHolder.DataNodeUnit.eFirmwareVersionType == Const.eFirmwareType.LORA_GW && deviceHolder.DataNodeUnit.firm_ver_f >= 8.61)
                        {
                            if (BeanFactory.User.UserAuth.Operation || BeanFactory.User.UserAuth.Manager)
                            {
                                intent = new Intent(this, typeof(PelteLin.SubActivity.Unit485.SettingFOX_2001CC));
                                intent.PutExtra("mac_address", deviceHolder.DataNodeUnit.mac_address);
                                intent.PutExtra("unit_type", deviceHolder.DataNodeUnit.unit_type);
                                intent.PutExtra("unit_name", deviceHolder.DataNodeUnit.unit_name);
                                intent.PutExtra("unit_id", deviceHolder.DataNodeUnit.unit_id);
                                intent.PutExtra("start_address", deviceHolder.DataNodeUnit.req_start_address.ToString());
                                StartActivityForResult(intent, 0);
                            }                                
                        }
                        break;
                    // Same firmware and role gate for the FOX_300AR1 and FOX_8300R1 types.
                    case Const.eUnitType.FOX_300AR1:
                    case Const.eUnitType.FOX_8300R1:
                        if (deviceHolder.DataNodeUnit.eFirmwareVersionType == Const.eFirmwareType.LORA_GW && deviceHolder.DataNodeUnit.firm_ver_f >= 8.61)
                        {
                            if (BeanFactory.User.UserAuth.Operation || BeanFactory.User.UserAuth.Manager)
                            {
                                intent = new Intent(this, typeof(PelteLin.SubActivity.Unit485.SettingFOX_8300R1));
                                intent.PutExtra("mac_address", deviceHolder.DataNodeUnit.mac_address);
                                intent.PutExtra("unit_type", deviceHolder.DataNodeUnit.unit_type);
                                intent.PutExtra("unit_name", deviceHolder.DataNodeUnit.unit_name);
                                intent.PutExtra("unit_id", deviceHolder.DataNodeUnit.unit_id);
                                intent.PutExtra("start_address", deviceHolder.DataNodeUnit.req_start_address.ToString());
                                StartActivityForResult(intent, 0);
                            }                                
                        }
                        break;
                    // No firmware gate here. Any Operation or Manager user reaches
                    // SettingFOX_2001FR_Main, while the long-press menu opens SettingFOX_2001FR
                    // instead.
                    case Const.eUnitType.FOX_2001FR:
                        if (BeanFactory.User.UserAuth.Operation || BeanFactory.User.UserAuth.Manager)
                        {
                            intent = new Intent(this, typeof(PelteLin.SubActivity.Unit485.SettingFOX_2001FR_Main));
                            intent.PutExtra("mac_address", deviceHolder.DataNodeUnit.mac_address);
                            intent.PutExtra("unit_type", deviceHolder.DataNodeUnit.unit_type);
                            intent.PutExtra("unit_name", deviceHolder.DataNodeUnit.unit_name);
                            intent.PutExtra("unit_id", deviceHolder.DataNodeUnit.unit_id);
                            intent.PutExtra("start_address", deviceHolder.DataNodeUnit.req_start_address.ToString());
                            StartActivityForResult(intent, 0);
                        }                            
                        break;
                    // Role gate only, opening SettingDSFOX_XR10.
                    case Const.eUnitType.DSFOX_XR10:
                        if (BeanFactory.User.UserAuth.Operation || BeanFactory.User.UserAuth.Manager)
                        {
                            intent = new Intent(this, typeof(PelteLin.SubActivity.Unit485.SettingDSFOX_XR10));
                            intent.PutExtra("mac_address", deviceHolder.DataNodeUnit.mac_address);
                            intent.PutExtra("unit_type", deviceHolder.DataNodeUnit.unit_type);
                            intent.PutExtra("unit_name", deviceHolder.DataNodeUnit.unit_name);
                            intent.PutExtra("unit_id", deviceHolder.DataNodeUnit.unit_id);
                            intent.PutExtra("start_address", deviceHolder.DataNodeUnit.req_start_address.ToString());
                            StartActivityForResult(intent, 0);
                        }                            
                        break;
                    // Relay-style units switched through ProcessUnit485Relay. The wait is 1000 ms,
                    // or 2000 ms when ref_mac_address is not an empty string; a null value also
                    // counts as set. On success the local relay state is flipped before any
                    // reload, so the card shows the new state at once.
                    case Const.eUnitType.LSLV_G100:
                    case Const.eUnitType.WANGJO_RELAY8:
                    case Const.eUnitType.RM_5C2:
                        {
                            int waitTime = 1000;
                            if(deviceHolder.DataNodeUnit.ref_mac_address != string.Empty)
                            {
                                waitTime = 2000;
                            }

                            if (deviceHolder.DataNodeUnit.isUseConfirm)
                            {
                                if (deviceHolder.DataNodeUnit.io_toggle_time > 0)
                                    alert.SetMessage(string.Format("{0}에 신호를 전달 하시겠습니까?", deviceHolder.DataNodeUnit.unit_name));
                                else
                                    alert.SetMessage(string.Format("{0}의 전원을 {1} 하시겠습니까?", deviceHolder.DataNodeUnit.unit_name, deviceHolder.DataNodeUnit.isRelayState ? deviceHolder.DataNodeUnit.stateOffDesc : deviceHolder.DataNodeUnit.stateOnDesc));

                                alert.SetNegativeButton("취소", (senderAlert, args) =>
                                {
                                    return;
                                });

                                alert.SetPositiveButton("확인", (senderAlert, args) =>
                                {
                                    if (mDeviceControl.ProcessUnit485Relay(deviceHolder.DataNodeUnit, waitTime, false, true, this))
                                    {
                                        // On becomes off. Off becomes on, and an RM_5C2 unit at
                                        // start address 1 also gets eUnitActionState ONON.
                                        if (deviceHolder.DataNodeUnit.isRelayState)
                                            deviceHolder.DataNodeUnit.isRelayState = false;
                                        else if (deviceHolder.NodeItem.eUnitType == Const.eUnitType.RM_5C2 &&
                                            deviceHolder.DataNodeUnit.req_start_address == 1)
                                        {
                                            deviceHolder.DataNodeUnit.isRelayState = true;
                                            deviceHolder.DataNodeUnit.eUnitActionState = Const.eUnitActionState.ONON;
                                        }
                                        else
                                            deviceHolder.DataNodeUnit.isRelayState = true;

                                        // Units with a ref_mac_address trigger a full
                                        // RefreshList(true, true) after waitTime; other units
                                        // redraw only their own card.
                                        if(deviceHolder.DataNodeUnit.ref_mac_address != string.Empty)
                                        {
                                            Action action = async () =>
                                            {
                                                await RefreshList(true, true);
                                            };
                                            handler.PostDelayed(action, waitTime);
                                        }
                                        else
                                        {
                                            listMainGroup.mListGroupUnitAdapter.NotifyItemChanged(deviceHolder.NodeItem.position);
                                        }                                        
                                    }
                                });

                                dialog = alert.Create();
                                dialog.Show();
                            }
                            else
                            {
                                if (mDeviceControl.ProcessUnit485Relay(deviceHolder.DataNodeUnit, waitTime, false, true, this))
                                {
                                    if (deviceHolder.DataNodeUnit.isRelayState)
                                        deviceHolder.DataNodeUnit.isRelayState = false;
                                    else if (deviceHolder.NodeItem.eUnitType == Const.eUnitType.RM_5C2 &&
                                    deviceHolder.DataNodeUnit.req_start_address == 1)
                                    {
                                        deviceHolder.DataNodeUnit.isRelayState = true;
                                        deviceHolder.DataNodeUnit.eUnitActionState = Const.eUnitActionState.ONON;
                                    }
                                    else
                                        deviceHolder.DataNodeUnit.isRelayState = true;


                                    if (deviceHolder.DataNodeUnit.ref_mac_address != string.Empty)
                                    {
                                        Action action = async () =>
                                        {
                                            await RefreshList(true, true);
                                        };
                                        handler.PostDelayed(action, waitTime);
                                    }
                                    else
                                    {
                                        listMainGroup.mListGroupUnitAdapter.NotifyItemChanged(deviceHolder.NodeItem.position);
                                    }
                                }
                            }
                        }
                        break;
                    // Relay schedule: ProcessPowerSchedule runs with a 2000 ms wait, and this
                    // branch does not redraw the card.
                    case Const.eUnitType.SCHEDULE_RELAY:
                        if (deviceHolder.DataNodeUnit.isUseConfirm)
                        {
                            alert.SetMessage(string.Format("{0}의 실행 하시겠습니까?", deviceHolder.DataNodeUnit.unit_name));
                            alert.SetNegativeButton("취소", (senderAlert, args) =>
                            {
                                return;
                            });

                            alert.SetPositiveButton("확인", (senderAlert, args) =>
                            {
                                mDeviceControl.ProcessPowerSchedule(deviceHolder.DataNodeUnit, 2000, true, true, this);
                            });

                            dialog = alert.Create();
                            dialog.Show();
                        }
                        else
                        {
                            mDeviceControl.ProcessPowerSchedule(deviceHolder.DataNodeUnit, 2000, true, true, this);
                        }

                        break;
                    // IR schedule: same pattern, through ProcessIRSchedule.
                    case Const.eUnitType.SCHEDULE_IR:
                        if (deviceHolder.DataNodeUnit.isUseConfirm)
                        {
                            alert.SetMessage(string.Format("{0}의 실행 하시겠습니까?", deviceHolder.DataNodeUnit.unit_name));
                            alert.SetNegativeButton("취소", (senderAlert, args) =>
                            {
                                return;
                            });

                            alert.SetPositiveButton("확인", (senderAlert, args) =>
                            {
                                mDeviceControl.ProcessIRSchedule(deviceHolder.DataNodeUnit, 2000, true, true, this);
                            });

                            dialog = alert.Create();
                            dialog.Show();
                        }
                        else
                        {
                            mDeviceControl.ProcessIRSchedule(deviceHolder.DataNodeUnit, 2000, true, true, this);
                        }

                        break;
                    // UNIT485 schedule with a 4000 ms wait. Success flips isRelayState and redraws
                    // the card, and failure hides the progress bar.
                    case Const.eUnitType.SCHEDULE_UNIT485:

                        if (deviceHolder.DataNodeUnit.isUseConfirm)
                        {
                            alert.SetMessage(string.Format("{0}을(를) 실행 하시겠습니까?", deviceHolder.DataNodeUnit.unit_name));
                            alert.SetNegativeButton("취소", (senderAlert, args) =>
                            {
                                return;
                            });

                            alert.SetPositiveButton("확인", (senderAlert, args) =>
                            {
                                if (mDeviceControl.ProcessUnit485Schedule(deviceHolder.DataNodeUnit, 4000, true, true, this))
                                {
                                    if (deviceHolder.DataNodeUnit.isRelayState)
                                        deviceHolder.DataNodeUnit.isRelayState = false;
                                    else
                                        deviceHolder.DataNodeUnit.isRelayState = true;

                                    listMainGroup.mListGroupUnitAdapter.NotifyItemChanged(deviceHolder.NodeItem.position);
                                }
                                else
                                {
                                    progressBar.Visibility = ViewStates.Gone;
                                }
                            });

                            dialog = alert.Create();
                            dialog.Show();
                        }
                        else
                        {
                            if (mDeviceControl.ProcessUnit485Schedule(deviceHolder.DataNodeUnit, 4000, true, true, this))
                            {
                                if (deviceHolder.DataNodeUnit.isRelayState)
                                    deviceHolder.DataNodeUnit.isRelayState = false;
                                else
                                    deviceHolder.DataNodeUnit.isRelayState = true;

                                listMainGroup.mListGroupUnitAdapter.NotifyItemChanged(deviceHolder.NodeItem.position);
                            }
                            else
                            {
                                progressBar.Visibility = ViewStates.Gone;
                            }
                        }

                        break;

                    // Smart-mode units always go through a dialog, and isUseConfirm selects the
                    // direction. When it is set, the prompt offers to stop the smart action and
                    // isUse is sent as false; when it is clear, the prompt offers to start it and
                    // isUse is true.
                    case Const.eUnitType.AUTO_MODE:
                    case Const.eUnitType.AUTO_MODE_NEW:
                        if (deviceHolder.DataNodeUnit.isUseConfirm)
                        {
                            alert.SetMessage(string.Format("{0}에 스마트 동작을  미사용 하시겠습니까?", deviceHolder.DataNodeUnit.unit_name));
                        }
                        else
                        {
                            alert.SetMessage(string.Format("{0}의 스마트 동작을  사용 하시겠습니까?", deviceHolder.DataNodeUnit.unit_name, deviceHolder.DataNodeUnit.isRelayState ? deviceHolder.DataNodeUnit.stateOffDesc : deviceHolder.DataNodeUnit.stateOnDesc));
                        }
                        alert.SetNegativeButton("취소", (senderAlert, args) =>
                        {
                            return;
                        });

                        alert.SetPositiveButton("확인", (senderAlert, args) =>
                        {
                              NodeModeSetting modeSetting = new NodeModeSetting();
                              // The gateway is matched by MAC address in
                              // BeanFactory.Current.listGateway and is null when that address is
                              // not in the list. unit_id becomes the event key, and
                              // ProcessEventUseFlag gets a 3000 ms wait.
                              NodeGateway nodeGateway = BeanFactory.Current.listGateway.Find(n => n.mac_address == deviceHolder.DataNodeUnit.mac_address);
                              modeSetting.nodeGateway = nodeGateway;
                              modeSetting.macAddress = deviceHolder.DataNodeUnit.mac_address;
                              modeSetting.eventKey = deviceHolder.DataNodeUnit.unit_id;
                              modeSetting.isUse = deviceHolder.DataNodeUnit.isUseConfirm ? false : true;
                              modeSetting.position = 0;

                              mDeviceControl.ProcessEventUseFlag(modeSetting, 3000);
                        });

                        dialog = alert.Create();
                        dialog.Show();
                        break;
                }                
            }
            catch (Exception ex)
            {
                // A failure in the synchronous part of the handler is logged and the progress bar
                // is hidden.
                FuncLog.LogWrite(ex);
                progressBar.Visibility = ViewStates.Gone;
            }
        }

        // Long press on a card. In EDIT mode it starts a drag through the fragment's
        // ItemTouchHelper. In ACTION mode, Operation or Manager users get a popup menu for units
        // that allow one. In DELETE mode it only records the unit.
        public void OnLongClick(RecyclerView.ViewHolder viewHolder)
        {
            try
            {
                Intent intent = new Intent(this, typeof(PelteLin.SubActivity.Mode.AutoAdd));
                intent.PutExtra("mode_classify", Const.eModeClassify.EVENT.ToString());
                DeviceViewHolder deviceHolder = (DeviceViewHolder)viewHolder;
                // Stored before the mode checks, so MenuLong_MenuItemClick can act on this unit
                // after the popup closes.
                mSelectNodeUnit = deviceHolder.NodeItem;

                if (mWorkMode == Const.eWorkMode.EDIT)
                {
                    FuncSystem.Vibrator(this, 30);

                    // Dragging reorders the adapter list that BtnMenuRight_Click saves through
                    // SetGroupUnitList when edit mode ends.
                    BeanFactory.Current.listMainGroup.mItemTouchHelper.StartDrag(viewHolder);
                }
                else if (mWorkMode == Const.eWorkMode.ACTION)
                {
                    // Schedules, external devices, SA_IR1, add cards and blank cards get no popup.
                    if (mSelectNodeUnit.eUnitType != Const.eUnitType.SA_IR1 && mSelectNodeUnit.eUnitType != Const.eUnitType.SCHEDULE_IR &&
                        mSelectNodeUnit.eUnitType != Const.eUnitType.SCHEDULE_RELAY &&
                        mSelectNodeUnit.eUnitType != Const.eUnitType.EXT && mSelectNodeUnit.eUnitType != Const.eUnitType.ADD &&
                        mSelectNodeUnit.eUnitType != Const.eUnitType.BLANK)
                    {
                        if (BeanFactory.User.UserAuth.Operation || BeanFactory.User.UserAuth.Manager)
                        {
                            PopupMenu popup = new PopupMenu(this, deviceHolder.cardView);
                            popup.Inflate(Resource.Menu.popupmenu2);
                            
                            // The settings item (popupmenu_item3) is shown only for types that
                            // have a settings screen, and some are gated by version: an RM_5C2
                            // with unitVersion_f 0.06 hides it, and 0.07 shows it. Each type
                            // listed here has a case in MenuLong_MenuItemClick. A type added here
                            // without a case there would start AutoAdd, which is the intent's
                            // default.
                            if(mSelectNodeUnit.eUnitType == Const.eUnitType.ENV_TEMP_HUMI || mSelectNodeUnit.eUnitType == Const.eUnitType.EC10_SOIL_C ||
                                mSelectNodeUnit.eUnitType == Const.eUnitType.SM_BCT || mSelectNodeUnit.eUnitType == Const.eUnitType.SM_420 ||
                                mSelectNodeUnit.eUnitType == Const.eUnitType.KD5870B || mSelectNodeUnit.eUnitType == Const.eUnitType.RS_CO2_N01_2 ||
                                mSelectNodeUnit.eUnitType == Const.eUnitType.SM7870B ||mSelectNodeUnit.eUnitType == Const.eUnitType.JF_PRESSURE ||
                                mSelectNodeUnit.eUnitType == Const.eUnitType.PYR20 ||
                                mSelectNodeUnit.eUnitType == Const.eUnitType.ZTS_300AL_RA_N01 || 
                                mSelectNodeUnit.eUnitType == Const.eUnitType.ALS20 ||
                                mSelectNodeUnit.eUnitType == Const.eUnitType.TX_R4_16 ||
                                mSelectNodeUnit.eUnitType == Const.eUnitType.FX_R4 ||
                                mSelectNodeUnit.eUnitType == Const.eUnitType.IS_TM_485_NH_200 ||
                                mSelectNodeUnit.eUnitType == Const.eUnitType.WIND_DIRECTION ||
                                mSelectNodeUnit.eUnitType == Const.eUnitType.WIND_SPEED ||
                                mSelectNodeUnit.eUnitType == Const.eUnitType.FND_4DIGIT ||
                                mSelectNodeUnit.eUnitType == Const.eUnitType.FND_6DIGIT ||
                                mSelectNodeUnit.eUnitType == Const.eUnitType.CNT_TM100 ||
                                mSelectNodeUnit.eUnitType == Const.eUnitType.CNT_TMC100 ||
                                mSelectNodeUnit.eUnitType == Const.eUnitType.XKC_Y25_RS485 ||
                                (mSelectNodeUnit.eUnitType == Const.eUnitType.RM_5C2 && mSelectNodeUnit.unitVersion_f >= 0.07) ||
                                (mSelectNodeUnit.eUnitType == Const.eUnitType.RM_30L && mSelectNodeUnit.unitVersion_f >= 1.02) ||
                                (mSelectNodeUnit.eUnitType == Const.eUnitType.MC_220 && mSelectNodeUnit.unitVersion_f >= 1.02) ||
                                (mSelectNodeUnit.eUnitType == Const.eUnitType.MT_5AC && mSelectNodeUnit.unitVersion_f >= 1.01) ||
                                (mSelectNodeUnit.eUnitType == Const.eUnitType.MT_5DC && mSelectNodeUnit.unitVersion_f >= 1.01) ||
                                mSelectNodeUnit.eUnitType == Const.eUnitType.MT_8DC || mSelectNodeUnit.eUnitType == Const.eUnitType.MT_FDC||
                                (mSelectNodeUnit.eUnitType == Const.eUnitType.FOX_8300R1 && mSelectNodeUnit.firm_ver_f >= 8.61) ||
                                (mSelectNodeUnit.eUnitType == Const.eUnitType.FOX_300AR1 && mSelectNodeUnit.firm_ver_f >= 8.61) ||
                                (mSelectNodeUnit.eUnitType == Const.eUnitType.CONOTEC_TEMP_HUMI && mSelectNodeUnit.firm_ver_f >= 8.61) ||
                                (mSelectNodeUnit.eUnitType == Const.eUnitType.CONOTEC_TEMP && mSelectNodeUnit.firm_ver_f >= 8.61) ||
                                mSelectNodeUnit.eUnitType == Const.eUnitType.FOX_2001FR || mSelectNodeUnit.eUnitType == Const.eUnitType.DSFOX_XR10||
                                mSelectNodeUnit.eUnitType == Const.eUnitType.ZL_7850R)
                            {
                                popup.Menu.FindItem(Resource.Id.popupmenu_item3).SetVisible(true);
                            }
                            else
                            {
                                popup.Menu.FindItem(Resource.Id.popupmenu_item3).SetVisible(false); //메뉴 항목 감추기
                            }

                            // Each popup is a new object, so the handler is attached once per
                            // popup.
                            popup.MenuItemClick += MenuLong_MenuItemClick;
                            popup.Show();
                        }
                    }
                }

                FuncLog.LogWrite(string.Format("OnLongClick"));
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        // Handles the long-press menu for mSelectNodeUnit. Item 1 opens the editor that fits the
        // unit type, item 3 opens the device settings screen, and item 2 switches the screen into
        // delete mode. The intent starts as AutoAdd with EVENT classification and is replaced
        // where another screen is needed.
        private async void MenuLong_MenuItemClick(object sender, PopupMenu.MenuItemClickEventArgs e)
        {            
            FuncSystem.Vibrator(this);

            try
            {
                Intent intent = new Intent(this, typeof(PelteLin.SubActivity.Mode.AutoAdd));
                intent.PutExtra("mode_classify", Const.eModeClassify.EVENT.ToString());

                switch (e.Item.ItemId)
                {
                    case Resource.Id.popupmenu_item1:                        
                        // The unit list request starts before the type switch. Only the branches
                        // that hand the list to the next screen through BeanFactory await it.
                        var taskUnitList = DMLGroup.GetViewListUnitAsync("", "", "", "", 3);
                        switch (mSelectNodeUnit.eUnitType)
                        {
                            // Smart-mode units open AutoAdd in UPDATE mode, with schedule_key set
                            // to unit_id and the full unit list in
                            // BeanFactory.Current.listNodeUnit.
                            case Const.eUnitType.AUTO_MODE:
                            case Const.eUnitType.AUTO_MODE_NEW:
                                {
                                    BeanFactory.Current.listNodeUnit = await taskUnitList;

                                    intent.PutExtra("mac_address", mSelectNodeUnit.mac_address);
                                    intent.PutExtra("schedule_key", mSelectNodeUnit.unit_id);
                                    intent.PutExtra("mode", Const.eMode.UPDATE.ToString());
                                    FuncSystem.ShowActivity(this, intent);
                                }
                                break;
                            case Const.eUnitType.SA_IR1:
                            case Const.eUnitType.SCHEDULE_IR:
                            case Const.eUnitType.SCHEDULE_RELAY:
                                break;
                            // UNIT485 schedules open ScheduleData2 in UPDATE mode without waiting
                            // for the unit list.
                            case Const.eUnitType.SCHEDULE_UNIT485:
                                intent = new Intent(this, typeof(PelteLin.SubActivity.Unit485.ScheduleData2));
                                intent.PutExtra("mac_address", mSelectNodeUnit.mac_address);
                                intent.PutExtra("schedule_key", mSelectNodeUnit.unit_id);
                                intent.PutExtra("mode", Const.eMode.UPDATE.ToString());
                                FuncSystem.ShowActivity(this, intent);
                                break;
                            case Const.eUnitType.EXT:
                            case Const.eUnitType.ADD:
                            case Const.eUnitType.BLANK:
                                break;
                            // Any other unit opens Unit.Add in UPDATE mode with its address and
                            // code data, and the unit list goes to
                            // BeanFactory.Current.registerListUnit.
                            default:
                                BeanFactory.Current.registerListUnit = await taskUnitList;

                                intent = new Intent(this, typeof(PelteLin.SubActivity.Unit.Add));                                                                
                                intent.PutExtra("mode", Const.eMode.UPDATE.ToString());
                                intent.PutExtra("mac_address", mSelectNodeUnit.mac_address);
                                intent.PutExtra("unit_type", mSelectNodeUnit.unit_type);
                                intent.PutExtra("unit_id", mSelectNodeUnit.unit_id);
                                // SENSOR and ENVIRONMENT_SENSOR get the fixed values reg_addr "0"
                                // and func "1"; other types send their own function and start
                                // address.
                                if (mSelectNodeUnit.eUnitType == Const.eUnitType.SENSOR || mSelectNodeUnit.eUnitType == Const.eUnitType.ENVIRONMENT_SENSOR)
                                {
                                    intent.PutExtra("reg_addr", "0");
                                    intent.PutExtra("func", "1");
                                }
                                else
                                {
                                    intent.PutExtra("func", mSelectNodeUnit.function.ToString());
                                    intent.PutExtra("reg_addr", mSelectNodeUnit.req_start_address.ToString());
                                }
                                intent.PutExtra("ir_code", mSelectNodeUnit.ir_code.ToString());
                                intent.PutExtra("create_time", mSelectNodeUnit.create_time);
                                FuncSystem.ShowActivity(this, intent);
                                break;
                        }                        
                        break;
                    case Resource.Id.popupmenu_item3:
                        switch (mSelectNodeUnit.eUnitType)
                        {
                            case Const.eUnitType.ENV_TEMP_HUMI:
                                intent = new Intent(this, typeof(PelteLin.SubActivity.Unit485.SettingSHT20Modbus));
                                break;
                            case Const.eUnitType.EC10_SOIL_C:
                                intent = new Intent(this, typeof(PelteLin.SubActivity.Unit485.SettingEC10_SOIL_C));
                                break;
                            case Const.eUnitType.SM_BCT:
                                intent = new Intent(this, typeof(PelteLin.SubActivity.Unit485.SettingSM_BCT));
                                break;
                            case Const.eUnitType.SM_420:
                                intent = new Intent(this, typeof(PelteLin.SubActivity.Unit485.SettingSM_420));
                                break;
                            case Const.eUnitType.WIND_DIRECTION:
                            case Const.eUnitType.WIND_SPEED:
                            case Const.eUnitType.TX_R4_16:
                            case Const.eUnitType.FX_R4:
                            case Const.eUnitType.IS_TM_485_NH_200:
                            case Const.eUnitType.KD5870B:
                            case Const.eUnitType.JF_PRESSURE:
                            case Const.eUnitType.PYR20:
                            case Const.eUnitType.ALS20:
                            case Const.eUnitType.RS_CO2_N01_2:
                            case Const.eUnitType.SM7870B:
                            case Const.eUnitType.ZTS_300AL_RA_N01:
                            case Const.eUnitType.XKC_Y25_RS485:
                                intent = new Intent(this, typeof(PelteLin.SubActivity.Unit485.SettingAddress));
                                break;
                            case Const.eUnitType.FND_4DIGIT:
                                intent = new Intent(this, typeof(PelteLin.SubActivity.Unit485.SettingFND_4Digit));
                                break;
                            case Const.eUnitType.FND_6DIGIT:
                                intent = new Intent(this, typeof(PelteLin.SubActivity.Unit485.SettingFND_6Digit));
                                break;
                            case Const.eUnitType.CNT_TM100:
                                intent = new Intent(this, typeof(PelteLin.SubActivity.Unit485.SettingCNT_TM100));
                                break;
                            case Const.eUnitType.CNT_TMC100:
                                intent = new Intent(this, typeof(PelteLin.SubActivity.Unit485.SettingCNT_TMC100));
                                break;
                            case Const.eUnitType.RM_5C2:
                                intent = new Intent(this, typeof(PelteLin.SubActivity.Unit485.SettingRM_5C2));
                                break;
                            case Const.eUnitType.RM_30L:
                                intent = new Intent(this, typeof(PelteLin.SubActivity.Unit485.SettingRM_30L));
                                break;
                            case Const.eUnitType.MC_220:
                                intent = new Intent(this, typeof(PelteLin.SubActivity.Unit485.SettingMC_220));
                                break;
                            case Const.eUnitType.MT_5AC:
                            case Const.eUnitType.MT_5DC:
                            case Const.eUnitType.MT_FDC:
                            case Const.eUnitType.MT_8DC:
                                intent = new Intent(this, typeof(PelteLin.SubActivity.Unit485.SettingMotorControl));
                                break;
                            case Const.eUnitType.CONOTEC_TEMP_HUMI:
                            case Const.eUnitType.FOX_300AR1:
                            case Const.eUnitType.FOX_8300R1:
                                intent = new Intent(this, typeof(PelteLin.SubActivity.Unit485.SettingFOX_8300R1));
                                break;
                            case Const.eUnitType.CONOTEC_TEMP:
                                intent = new Intent(this, typeof(PelteLin.SubActivity.Unit485.SettingFOX_2001CC));
                                break;
                            case Const.eUnitType.FOX_2001FR:
                                intent = new Intent(this, typeof(PelteLin.SubActivity.Unit485.SettingFOX_2001FR));
                                break;
                            case Const.eUnitType.DSFOX_XR10:
                                intent = new Intent(this, typeof(PelteLin.SubActivity.Unit485.SettingDSFOX_XR10));
                                break;
                            case Const.eUnitType.ZL_7850R:
                                intent = new Intent(this, typeof(PelteLin.SubActivity.Unit485.SettingZL_7850R));
                                break;
                        }

                        // Every settings screen receives the same extras, and start_address and
                        // reg_addr both carry req_start_address.
                        intent.PutExtra("mac_address", mSelectNodeUnit.mac_address);
                        intent.PutExtra("unit_type", mSelectNodeUnit.unit_type);
                        intent.PutExtra("start_address", mSelectNodeUnit.req_start_address.ToString());
                        intent.PutExtra("unit_name", mSelectNodeUnit.unit_name);
                        intent.PutExtra("unit_id", mSelectNodeUnit.unit_id);
                        intent.PutExtra("func", mSelectNodeUnit.function.ToString());
                        intent.PutExtra("reg_addr", mSelectNodeUnit.req_start_address.ToString());
                        intent.PutExtra("create_time", mSelectNodeUnit.create_time);
                        // Started directly, not through the delayed ShowActivity helper.
                        StartActivityForResult(intent, 0);
                        break;
                    case Resource.Id.popupmenu_item2:
                        // Switches the screen into DELETE mode; the deletion itself is confirmed
                        // through BtnMenuRight_Click.
                        DeleteMode();
                        break;
                }                
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        // Handles a group pick, whether it comes from the user, from getGroupList, from OnResume
        // or from a page swipe. It aligns the pager, stops CCTV in the page being left, leaves
        // edit or delete mode and records the network state. It then saves the chosen group,
        // points BeanFactory.Current.listMainGroup at the new page's fragment and refreshes that
        // page 200 ms later.
        private async void CboGroup_ItemSelected(object sender, Android.Widget.AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                Spinner cboGroup = (Spinner)sender;

                // Moving only when the indices differ keeps a swipe-driven selection from moving
                // the pager a second time.
                if(mViewPager.CurrentItem != e.Position)
                    MovePage(e.Position);

                progressBar.Visibility = ViewStates.Visible;
                
                // CCTVStop runs on the fragment of the page being left, because listMainGroup is
                // reassigned only further down. With no fragment yet, the progress bar is hidden
                // at once.
                if (BeanFactory.Current.listMainGroup != null)
                {
                    BeanFactory.Current.listMainGroup.CCTVStop(true);
                }
                else
                {
                    progressBar.Visibility = ViewStates.Gone;
                }

                // Changing group ends edit or delete mode first, so neither mode carries over to
                // another page's list.
                if(mWorkMode != Const.eWorkMode.ACTION)
                    await ActionMode();

                // Network type and name are read again on every group change and stored in
                // BeanFactory.NetworkState.
                BeanFactory.NetworkState.NetworkType = FuncSystem.getNetworkType(this);
                BeanFactory.NetworkState.NetworkName = FuncSystem.getNetworkName(this);

                NodeGroup nodeGroup = (NodeGroup)cboGroup.Adapter.GetItem(e.Position);

                // Expects BeanFactory.Current.nodeGroup to be set, which getGroupList requires
                // before it builds pages. The group id is saved as action_group_id only when it
                // changes, and getGroupList uses it to restore this page on the next start.
                if (BeanFactory.Current.nodeGroup.groupID != nodeGroup.groupID)
                {
                    BeanFactory.Current.nodeGroup = nodeGroup;
                    Common.FuncSystem.setPreferences(this, Const.eSaveKey.action_group_id.ToString(), BeanFactory.Current.nodeGroup.groupID);
                }


                if (nodeGroup != null)
                {
                    // The fragment at the selected position becomes the shared listMainGroup that
                    // the menus, the refresh and the mode methods work on.
                    BeanFactory.Current.listMainGroup = (PelteLin.SubActivity.Fragments.ListMainGroup)mMainPagerAdapter.GetItem(e.Position);
                    if (BeanFactory.Current.listMainGroup != null)
                    {
                        // 아주 짧은 지연
                        Handler handler = new Handler(Looper.MainLooper);
                        // The group id is captured now and compared again when the delayed action
                        // runs. Picking A and then B within 200 ms makes A's action see B's id and
                        // skip, so only B is refreshed.
                        string groupID = BeanFactory.Current.nodeGroup.groupID;
                        Action action = async () =>
                        {
                            if (groupID == BeanFactory.Current.nodeGroup.groupID)
                            {
                                await BeanFactory.Current.listMainGroup.RefreshList();
                            }
                        };
                        handler.PostDelayed(action, 200);
                    }
                    else
                    {
                        progressBar.Visibility = ViewStates.Gone;
                    }
                }
                else
                {
                    progressBar.Visibility = ViewStates.Gone;
                }                
            }
            catch (Exception ex)
            {
                progressBar.Visibility = ViewStates.Gone;
                FuncLog.LogWrite(ex);
            }
        }

        // Fills the spinner and builds one ListMainGroup page per group, then selects the page to
        // open. Groups are fetched only when the cached list is null or empty. A group named by a
        // notification takes precedence over the saved action_group_id, and when neither matches,
        // the pager stays on page 0. With no groups, or with BeanFactory.Current.nodeGroup null, a
        // single empty page is shown together with a server-communication alert.
        public async Task getGroupList()
        {
            try
            {

                if (BeanFactory.Current.listGroup == null || BeanFactory.Current.listGroup.Count <= 0)
                {
                    BeanFactory.Current.listGroup = await DMLGroup.GetListAsync(BeanFactory.User.UserID);
                }


                if (BeanFactory.Current.listGroup != null && BeanFactory.Current.listGroup.Count > 0 && BeanFactory.Current.nodeGroup != null)
                {
                    // ListValue fills the spinner from listGroup. The loop below reads the groups
                    // back through the spinner adapter by index, so the two must have the same
                    // count and order.
                    FuncControl.Spinner<NodeGroup>.ListValue(BeanFactory.Current.listGroup, ref mCboGroup, this);

                    // 이전 페이지 정보 삭제
                    if (mMainPagerAdapter != null)
                        mMainPagerAdapter.Clear();

                    if (mMainPagerAdapter == null)
                    {
                        mMainPagerAdapter = new ViewPager2Adapter(this);
                    }

                    for (int i = 0; i < BeanFactory.Current.listGroup.Count; i++)
                    {
                        NodeGroup nodeGroup = (NodeGroup)mCboGroup.Adapter.GetItem(i);
                        // Each fragment gets its group id and page index, and its title is the
                        // group name.
                        mMainPagerAdapter.AddFragment(new PelteLin.SubActivity.Fragments.ListMainGroup(nodeGroup.groupID, i), nodeGroup.groupName);
                    }

                    mViewPager = FindViewById<ViewPager2>(Resource.Id.pagerMain);
                    // A new callback is registered on each call; the field keeps only the latest
                    // one, which OnStop unregisters.
                    var pageChange = new ViewPagerCallback(mCboGroup);
                    mViewPager.RegisterOnPageChangeCallback(pageChange);
                    mPageChangeCallback = pageChange;
                    mViewPager.Adapter = mMainPagerAdapter;

                    string groupId = FuncSystem.getPreferencesString(this, Const.eSaveKey.action_group_id.ToString());
                    for (int i = 0; i < mCboGroup.Adapter.Count; i++)
                    {
                        NodeGroup nodeGroup = (NodeGroup)mCboGroup.Adapter.GetItem(i);

                        if (nodeGroup != null)
                        {
                            // A pending notification group id is consumed here: once matched, it
                            // is cleared, so later rebuilds fall back to the saved group. If no
                            // group matches, it stays set and the saved group is not used.
                            if (BeanFactory.NotificationInfo.group_id == string.Empty)
                            {
                                if (nodeGroup.groupID == groupId)
                                {
                                    MovePage(i);

                                    mCboGroup.SetSelection(i);
                                    break;
                                }
                            }
                            else
                            {
                                if (nodeGroup.groupID == BeanFactory.NotificationInfo.group_id)
                                {
                                    BeanFactory.NotificationInfo.group_id = string.Empty;
                                    MovePage(i);
                                    mCboGroup.SetSelection(i);
                                    break;
                                }
                            }
                        }
                    }

                    mGetGroupList = true;
                }
                else
                {
                    // 이전 페이지 정보 삭제
                    if (mMainPagerAdapter != null)
                        mMainPagerAdapter.Clear();

                    if (mMainPagerAdapter == null)
                    {
                        mMainPagerAdapter = new ViewPager2Adapter(this);
                    }

                    // Fallback page with an empty group id and index 0, so the pager still has one
                    // item to show.
                    mMainPagerAdapter.AddFragment(new PelteLin.SubActivity.Fragments.ListMainGroup("", 0), "");
                    mViewPager = FindViewById<ViewPager2>(Resource.Id.pagerMain);
                    mViewPager.Adapter = mMainPagerAdapter;

                    mGetGroupList = false;

                    FuncLog.Alert(this, "ICT서버와 통신이 원활하지 않습니다. 잠시 후 다시 시도해 주세요.");
                }
            }
            catch (Exception ex)
            {
                // A failure first checks whether the app needs a restart, then is logged.
                if (PelteLin.Common.FuncSystem.IsRestartApp(this) == true)
                    Finish();

                FuncLog.LogWrite(ex);
            }
        }

        // Right header button, whose role follows mWorkMode. In DELETE mode it asks for the
        // phone-number check and then deletes the units. In EDIT mode it saves the new order. In
        // ACTION mode it opens the add, edit and delete menu. A failed save or delete keeps the
        // current mode.
        private async void BtnMenuRight_Click(object sender, EventArgs e)
        {
            try
            {
                if (mWorkMode == Const.eWorkMode.DELETE)
                {
                    // FuncWidgets.PasswordPhoneNumber prepares this field for the phone-number
                    // check, and the keyboard is opened 100 ms after the dialog is shown.
                    EditText input = new EditText(this);

                    var alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                    alert.SetTitle(string.Format("{0}", "UNIT 제거"));
                    alert.SetMessage(string.Format("{0}", $"선택한 UNIT 정보를 제거 하시겠습니까?\r\n"));

                    FuncWidgets.PasswordPhoneNumber(ref input);
                    alert.SetView(input);
                    alert.SetPositiveButton("확인", async (senderAlert, args) =>
                    {
                        string strInput = input.Text;
                        PelteLin.Common.FuncSystem.hideSoftKeyboard(this, input);

                        // Deletion requires CheckPhoneLastNumber to accept the entered digits.
                        // DelGroupUnitList then runs on a thread-pool task with the adapter's unit
                        // list, and awaiting it brings the result back for the alerts below.
                        if (FuncAuth.CheckPhoneLastNumber(strInput))
                        {
                            progressBar.Visibility = ViewStates.Visible;
                            Task<bool> task = Task.Run(() =>
                            {
                                return DMLGroup.DelGroupUnitList(BeanFactory.Current.listMainGroup.mListGroupUnitAdapter.mListGroupUnit);
                            });


                            bool result = await task;

                            if (result)
                            {
                                PelteLin.Common.FuncLog.ToastShort(this, $"UNIT 정보를 성공적으로 제거 하였습니다.");
                            }
                            else
                            {
                                // On failure the alert is shown, the progress bar is hidden and
                                // DELETE mode is kept.
                                PelteLin.Common.FuncLog.Alert(this, $"UNIT 정보를 성공적으로 제거하는데 실패하였습니다.");
                                progressBar.Visibility = ViewStates.Gone;
                                return;
                            }

                            // After a successful delete, ActionMode restores the refresh icon and
                            // returns the fragment to normal mode before the progress bar is
                            // hidden.
                            await ActionMode();

                            progressBar.Visibility = ViewStates.Gone;
                        }
                        else
                        {
                            PelteLin.Common.FuncLog.Alert(this, $"전화번호가 틀립니다.");
                        }
                    });
                    alert.SetNegativeButton("취소", (senderAlert, args) =>
                    {
                        PelteLin.Common.FuncSystem.hideSoftKeyboard(this, input);
                        return;
                    });

                    alert.Show();
                    PelteLin.Common.FuncSystem.showSoftKeyboard(this, input, 100);
                }
                else if (mWorkMode != Const.eWorkMode.ACTION)
                {
                    progressBar.Visibility = ViewStates.Visible;
                    
                    // The saved layout is the adapter's current list, in the order left by
                    // dragging. A failed save keeps edit mode, so the user can retry.
                    Task<bool> task = Task.Run(() =>
                    {
                        return DMLGroup.SetGroupUnitList(BeanFactory.Current.listMainGroup.mListGroupUnitAdapter.mListGroupUnit);
                    });

                    bool result = await task;

                    if (result == false)
                    {
                        PelteLin.Common.FuncLog.Alert(this, $"UNIT 정보를 저장하는데 실패하였습니다.");
                        progressBar.Visibility = ViewStates.Gone;
                        return;
                    }

                    // The screen returns to ACTION mode only after a successful save, and
                    // ActionMode is awaited before the progress bar is hidden.
                    await ActionMode();

                    progressBar.Visibility = ViewStates.Gone;
                }
                else
                {
                    ImageView imageView = sender as ImageView;

                    // Popup anchored to the tapped ImageView, with MenuRight_MenuItemClick
                    // carrying out the chosen action.
                    PopupMenu popup = new PopupMenu(this, imageView);
                    popup.Inflate(Resource.Menu.popupmenu);

                    popup.MenuItemClick += MenuRight_MenuItemClick;
                    popup.Show();
                }
            }
            catch (Exception ex)
            {
                progressBar.Visibility = ViewStates.Gone;
                FuncLog.LogWrite(ex);
            }
        }
        // Sets the check icon and EDIT mode, then tells the current fragment. If the fragment call
        // throws, the mode has already changed and the failure is only logged.
        void EditMode()
        {
            try
            {
                mMenuRight.SetImageResource(Resource.Drawable.check);
                mWorkMode = Const.eWorkMode.EDIT;

                BeanFactory.Current.listMainGroup.EditMode();
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        // Same order as EditMode, with the red x icon and DELETE mode.
        void DeleteMode()
        {
            try
            {
                mMenuRight.SetImageResource(Resource.Drawable.x_red);
                mWorkMode = Const.eWorkMode.DELETE;

                BeanFactory.Current.listMainGroup.DeleteMode();
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        // Returns to ACTION mode and awaits the fragment's own ActionMode; callers await this
        // before they touch the list again.
        async Task ActionMode()
        {
            try
            {
                mMenuRight.SetImageResource(Resource.Drawable.arrow_clockwise);
                mWorkMode = Const.eWorkMode.ACTION;

                await BeanFactory.Current.listMainGroup.ActionMode();
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        // Right menu actions in ACTION mode: add a unit or a CCTV to the current group, or enter
        // edit or delete mode.
        private void MenuRight_MenuItemClick(object sender, PopupMenu.MenuItemClickEventArgs e)
        {
            FuncSystem.Vibrator(this);

            try
            {
                switch (e.Item.ItemId)
                {
                    case Resource.Id.popupmenu_item4:
                        // Both add screens receive the current group id from
                        // BeanFactory.Current.nodeGroup.
                        var intentAddUnit = new Intent(this, typeof(PelteLin.SubActivity.Group.AddGroupUnit));
                        intentAddUnit.PutExtra("group_id", BeanFactory.Current.nodeGroup.groupID);
                        FuncSystem.ShowActivity(this,intentAddUnit);
                        break;
                    case Resource.Id.popupmenu_item5:
                        EditMode();
                        break;
                    case Resource.Id.popupmenu_item6:
                        DeleteMode();
                        break;
                    case Resource.Id.popupmenu_item7:
                        var intentAddCCTV = new Intent(this, typeof(AddGroupCCTV));
                        intentAddCCTV.PutExtra("group_id", BeanFactory.Current.nodeGroup.groupID);
                        // Passes request code 1; OnActivityResult in this class only calls the
                        // base method.
                        StartActivityForResult(intentAddCCTV, 1);
                        break;
                    case Resource.Id.popupmenu_item8:
                        break;
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        // Left gear button. Outside ACTION mode it acts as cancel and returns to ACTION mode.
        // Otherwise it builds the settings menu, showing items according to the user's Setup,
        // Developer, Manager and Operation flags and to the gateway list. Each mode toggle item is
        // titled with the action a tap would take.
        private async void BtnMenuLeft_Click(object sender, EventArgs e)
        {
            try
            {
                if (mWorkMode != Const.eWorkMode.ACTION)
                {
                    await ActionMode();
                }
                else
                {
                    FuncSystem.Vibrator(this);

                    ImageView imageView = sender as ImageView;
                    PopupMenu popup = new PopupMenu(this, imageView);
                    popup.Inflate(Resource.Menu.popupmenu_left);

                    // Setup or Developer users see the admin item, and each toggle title ends in
                    // "end" or "start" according to the flag's current value; with Manager true,
                    // the manager item offers to end manager mode.
                    if (BeanFactory.User.Setup || BeanFactory.User.Developer)
                    {
                        popup.Menu.FindItem(Resource.Id.popupmenu_left_item13).SetVisible(true); //관리자 메뉴 항목 보이기
                        popup.Menu.FindItem(Resource.Id.popupmenu_left_item14).SetTitle(string.Format("관리자 모드 {0}", BeanFactory.User.UserAuth.Manager == true ? "종료" : "시작"));
                        popup.Menu.FindItem(Resource.Id.popupmenu_left_item20).SetTitle(string.Format("운영자 모드 {0}", BeanFactory.User.UserAuth.Operation == true ? "종료" : "시작"));
                        popup.Menu.FindItem(Resource.Id.popupmenu_left_item31).SetTitle(string.Format("Setup 모드 {0}", BeanFactory.User.Setup == true ? "종료" : "시작"));
                        popup.Menu.FindItem(Resource.Id.popupmenu_left_item32).SetTitle(string.Format("개발자 모드 {0}", BeanFactory.User.Developer == true ? "종료" : "시작"));
                        popup.Menu.FindItem(Resource.Id.popupmenu_left_item24).SetTitle(string.Format("자동화면 업데이트 {0}", BeanFactory.User.AutoRefresh == true ? "종료" : "시작"));
                    }
                    else
                        popup.Menu.FindItem(Resource.Id.popupmenu_left_item13).SetVisible(false);

                    // Developer-only items: 33, 15 (relay schedule) and 35 (UNIT485 schedule).
                    if (BeanFactory.User.Developer)
                    {
                        popup.Menu.FindItem(Resource.Id.popupmenu_left_item33).SetVisible(true);
                        popup.Menu.FindItem(Resource.Id.popupmenu_left_item15).SetVisible(true);
                        popup.Menu.FindItem(Resource.Id.popupmenu_left_item35).SetVisible(true);
                    }
                    else
                    {
                        popup.Menu.FindItem(Resource.Id.popupmenu_left_item33).SetVisible(false);
                        popup.Menu.FindItem(Resource.Id.popupmenu_left_item15).SetVisible(false);
                        popup.Menu.FindItem(Resource.Id.popupmenu_left_item35).SetVisible(false);
                    }

                    // User management (item 45) is limited to Manager users.
                    if (BeanFactory.User.UserAuth.Manager)
                    {
                        popup.Menu.FindItem(Resource.Id.popupmenu_left_item45).SetVisible(true);
                    }
                    else
                        popup.Menu.FindItem(Resource.Id.popupmenu_left_item45).SetVisible(false);

                    // The CCTV list, group list and unit list items require Operation or Manager.
                    if (BeanFactory.User.UserAuth.Operation || BeanFactory.User.UserAuth.Manager)
                    {
                        popup.Menu.FindItem(Resource.Id.popupmenu_left_item6).SetVisible(true);
                        popup.Menu.FindItem(Resource.Id.popupmenu_left_item7).SetVisible(true);
                        popup.Menu.FindItem(Resource.Id.popupmenu_left_item5).SetVisible(true);
                    }
                    else
                    {
                        popup.Menu.FindItem(Resource.Id.popupmenu_left_item6).SetVisible(false);
                        popup.Menu.FindItem(Resource.Id.popupmenu_left_item7).SetVisible(false);
                        popup.Menu.FindItem(Resource.Id.popupmenu_left_item5).SetVisible(false);
                    }

                    List<NodeGateway> listGatewayIR = new List<NodeGateway>();
                    // IR learning is offered only when at least one gateway has one of the listed
                    // firmware types.
                    listGatewayIR = BeanFactory.Current.listGateway.FindAll(n => n.eFirmwareVersionType == Const.eFirmwareType.RMPW_1LAYER ||
                    n.eFirmwareVersionType == Const.eFirmwareType.RMPW_1LAYER_GW || n.eFirmwareVersionType == Const.eFirmwareType.MB_10A ||
                    n.eFirmwareVersionType == Const.eFirmwareType.SA_IR1 || n.eFirmwareVersionType == Const.eFirmwareType.SA_30C).ToList();

                    if (listGatewayIR.Count > 0)
                        popup.Menu.FindItem(Resource.Id.popupmenu_left_item18).SetVisible(true);
                    else
                        popup.Menu.FindItem(Resource.Id.popupmenu_left_item18).SetVisible(false);

                    // Network setting is shown when any gateway exists or when Setup is on.
                    if(BeanFactory.Current.listGateway.Count > 0 || BeanFactory.User.Setup)
                    {
                        popup.Menu.FindItem(Resource.Id.popupmenu_left_item2).SetVisible(true);
                    }
                    else
                    {
                        popup.Menu.FindItem(Resource.Id.popupmenu_left_item2).SetVisible(false);
                    }

                    popup.MenuItemClick += MenuLeft_MenuItemClick;
                    popup.Show();
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        // Runs the chosen left-menu item. Most items open a screen through the delayed
        // ShowActivity helpers, and the history screens receive the current store_id. Mode items
        // flip a BeanFactory.User flag, which the next menu reflects in its titles. Logout clears
        // the saved credentials before returning to the login screen.
        private async void MenuLeft_MenuItemClick(object sender, PopupMenu.MenuItemClickEventArgs e)
        {
            Intent intent = null;

            FuncSystem.Vibrator(this);

            try
            {
                AndroidX.AppCompat.App.AlertDialog.Builder alertSelect = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                EditText input = new EditText(this);
                InputMethodManager manager = (InputMethodManager)GetSystemService(Context.InputMethodService);

                string strSelectId = string.Empty;

                input.InputType = Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberVariationPassword;
                input.Gravity = GravityFlags.Center;
                input.Hint = "전화번호 마지막 4자리";
                alert.SetView(input);

                switch (e.Item.ItemId)
                {
                    case Resource.Id.popupmenu_left_item1:
                        ShowActivity(typeof(PelteLin.SubActivity.Gateway.List));
                        break;
                    case Resource.Id.popupmenu_left_item2:
                        ShowActivity(typeof(PelteLin.SubActivity.Gateway.NetworkSetting));
                        break;
                    case Resource.Id.popupmenu_left_item3:
                        ShowActivity(typeof(PelteLin.SubActivity.ExtDevice.List));
                        break;
                    case Resource.Id.popupmenu_left_item5:
                        ShowActivity(typeof(PelteLin.SubActivity.Unit.List2));
                        break;
                    case Resource.Id.popupmenu_left_item6:
                        ShowActivity(typeof(PelteLin.SubActivity.CCTV.List));
                        break;
                    case Resource.Id.popupmenu_left_item18:
                        ShowActivity(typeof(PelteLin.SubActivity.IR.Learning));
                        break;
                    case Resource.Id.popupmenu_left_item7:
                        ShowActivity(typeof(PelteLin.SubActivity.Group.List));
                        break;                    
                    case Resource.Id.popupmenu_left_item8:
                        ShowActivity(typeof(PelteLin.SubActivity.Notice.List));
                        break;
                    // The three history screens are scoped to
                    // BeanFactory.Current.nodeStore.store_id.
                    case Resource.Id.popupmenu_left_item9:
                        intent = new Intent(this, typeof(PelteLin.SubActivity.Store.ListHistory));
                        intent.PutExtra("store_id", BeanFactory.Current.nodeStore.store_id);
                        ShowActivity(intent);
                        break;
                    case Resource.Id.popupmenu_left_item10:
                        intent = new Intent(this, typeof(PelteLin.SubActivity.Store.ListAlarmHistory));
                        intent.PutExtra("store_id", BeanFactory.Current.nodeStore.store_id);
                        ShowActivity(intent);
                        break;
                    case Resource.Id.popupmenu_left_item11:
                        intent = new Intent(this, typeof(PelteLin.SubActivity.Store.ListHistoryData));
                        intent.PutExtra("store_id", BeanFactory.Current.nodeStore.store_id);
                        ShowActivity(intent);
                        break;
                    case Resource.Id.popupmenu_left_item15:
                        intent = new Intent(this, typeof(PelteLin.SubActivity.Relay.Schedule));
                        ShowActivity(intent);
                        break;
                    case Resource.Id.popupmenu_left_item35:
                        intent = new Intent(this, typeof(PelteLin.SubActivity.Unit485.Schedule));
                        ShowActivity(intent);
                        break;
                    case Resource.Id.popupmenu_left_item37:
                        intent = new Intent(this, typeof(PelteLin.SubActivity.IR.Schedule));
                        ShowActivity(intent);
                        break;
                    case Resource.Id.popupmenu_left_item23:
                        intent = new Intent(this, typeof(PelteLin.SubActivity.Mode.AutoList));
                        ShowActivity(intent);
                        break;
                    case Resource.Id.popupmenu_left_item25:
                        intent = new Intent(this, typeof(PelteLin.SubActivity.Mode.AutoList2));
                        ShowActivity(intent);
                        break;
                    case Resource.Id.popupmenu_left_item19:
                        intent = new Intent(this, typeof(PelteLin.SubActivity.Mode.AlarmList));
                        ShowActivity(intent);
                        break;
                    // Logout asks first. Confirming clears the saved user id and password, calls
                    // DMLUser.GetUserLogout, opens Login and finishes this activity.
                    case Resource.Id.popupmenu_left_item4:
                        var alert_logout = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                        alert_logout.SetTitle(string.Format("로그아웃", $""));
                        alert_logout.SetMessage(string.Format("{0} 아이디가 로그아웃 됩니다.", BeanFactory.User.UserID));
                        alert_logout.SetPositiveButton("확인", (senderAlert, args) =>
                        {
                            FuncSystem.setPreferences(this, Const.eSaveKey.USER_ID.ToString(), "");
                            FuncSystem.setPreferences(this, Const.eSaveKey.USER_PASSWORD.ToString(), "");

                            DMLUser.GetUserLogout();

                            Intent intentLogin = new Intent(this, typeof(PelteLin.SubActivity.User.Login));
                            StartActivityForResult(intentLogin, 0);
                            Finish();
                        });
                        alert_logout.SetNegativeButton("취소", (senderAlert, args) =>
                        {
                            return;
                        });

                        Android.App.Dialog dialog = alert_logout.Create();
                        dialog.Show();
                        break;                    
                    // Role toggles change only the in-memory flags; OnResume and the next menu
                    // build read them again.
                    case Resource.Id.popupmenu_left_item14:
                        BeanFactory.User.UserAuth.Manager = !BeanFactory.User.UserAuth.Manager;
                        break;
                    case Resource.Id.popupmenu_left_item20:
                        BeanFactory.User.UserAuth.Operation = !BeanFactory.User.UserAuth.Operation;
                        break;
                    case Resource.Id.popupmenu_left_item31:
                        BeanFactory.User.Setup = !BeanFactory.User.Setup;
                        break;
                    case Resource.Id.popupmenu_left_item32:
                        BeanFactory.User.Developer = !BeanFactory.User.Developer;
                        break;
                    case Resource.Id.popupmenu_left_item45:
                        ShowActivity(typeof(PelteLin.SubActivity.User.UserManagement));
                        break;
                    case Resource.Id.popupmenu_left_item41:
                        ShowActivity(typeof(PelteLin.SubActivity.User.Setting));
                        break;
                    case Resource.Id.popupmenu_left_item13:

                        string summary = string.Empty;
                        Xamarin.Essentials.NetworkAccess networkAccess = FuncNetwork.isNetworkState();
                        var fragment = mMainPagerAdapter.GetItem(mViewPager.CurrentItem);
                        var listMainGroup = (PelteLin.SubActivity.Fragments.ListMainGroup)fragment;

                        // Diagnostics summary shown in one alert: network access, remote country,
                        // the counts of the code lists, groups and gateways (or "Null"), the URL
                        // prefix, the user id, the current page's group id and the phone number.
                        summary = string.Format("Network State : {0}\r\nRemoteCountry : {1}\r\nBasis Code : {2}\r\nBasis Group Code : {3}" +
                            "\r\nGroup List : {4}\r\nGateway List : {5}\r\nURL : {6}\r\nUser ID : {7}\r\nGroup ID : {8}\r\nPhone Number : {9}\r\n",
                            networkAccess, BeanFactory.NetworkState.RemoteCountry,
                            BeanFactory.Info.listCode == null ? "Null" : $"{BeanFactory.Info.listCode.Count}",
                            BeanFactory.Info.listCodeGroup == null ? "Null" : $"{BeanFactory.Info.listCodeGroup.Count}",
                            BeanFactory.Current.listGroup == null ? "Null" : $"{BeanFactory.Current.listGroup.Count}",
                            BeanFactory.Current.listGateway == null ? "Null" : $"{BeanFactory.Current.listGateway.Count}",
                            FuncHttpUtilManager.url_prex, BeanFactory.User.UserID, listMainGroup.mGroupID,BeanFactory.PhoneInfo.PhoneNumber);
                        FuncLog.Alert(this, summary);
                        break;
                    case Resource.Id.popupmenu_left_item34:
                        ShowActivity(typeof(PelteLin.SubActivity.User.UpdateChangeMemo));
                        break;
                    case Resource.Id.popupmenu_left_item60:
                        // Starts QR scanning and, from its result, gateway registration.
                        await QRCodeScan();
                        break;
                    case Resource.Id.popupmenu_left_item36:
                        ShowActivity(typeof(PelteLin.SubActivity.Unit485.CommandTest));
                        break;
                    case Resource.Id.popupmenu_left_item24:
                        BeanFactory.User.AutoRefresh = !BeanFactory.User.AutoRefresh;
                        break;
                    case Resource.Id.popupmenu_left_item38:
                        ShowActivity(typeof(PelteLin.SubActivity.User.ListAppHistory));
                        break;
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        // Opens the ZXing scanner with a custom overlay. The overlay's button cancels the scan and
        // lets the user type the product code instead, and that code goes straight to
        // RegisterGateway. A scanned text that contains "mac=" is cut to the part after it, so
        // "...mac=AB12CD" gives "AB12CD"; text without it is passed on whole. Exceptions are
        // logged.
        private async Task<string> QRCodeScan()
        {
            string qrcode = string.Empty;

            try
            {
                AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                Android.Views.InputMethods.InputMethodManager imm = (InputMethodManager)this.GetSystemService(Context.InputMethodService);
                Dialog dialog = new Android.App.Dialog(this);

                // The scanner is initialized with the Application, and the new instance is kept in
                // mScanner so that the overlay button can cancel it.
                MobileBarcodeScanner.Initialize(Application);
                mScanner = new MobileBarcodeScanner();

                mScanner.UseCustomOverlay = true;

                //Inflate our custom overlay from a resource layout
                var customOverlay = LayoutInflater.FromContext(this).Inflate(Resource.Layout.CustomOverlay, null);
                
                //Find our buttons
                var btnZxingSupport = customOverlay.FindViewById<Button>(Resource.Id.btnZxingSupport);

                btnZxingSupport.Click += async (sender, e) => 
                {
                    mScanner.Cancel();

                    qrcode = await FuncLog.AlertStringAsync(this, "제품 코드 입력", "QR코드 상단의 코드 입력", "", "QR코드");

                    // An empty entry is treated as a cancelled input. It is reported to the user
                    // and ends the manual path.
                    if (qrcode == string.Empty)
                    {
                        await PelteLin.Common.FuncLog.AlertAsync(this, "알림", $"제품 코드 입력이 취소되었습니다.");
                        return;
                    }
                    else
                    {
                        await RegisterGateway(qrcode);
                    }
                };

                // Set our custom overlay
                mScanner.CustomOverlay = customOverlay;

                var scanResult = await mScanner.Scan(new MobileBarcodeScanningOptions { AutoRotate = false });

                // Shows the raw scanned text before it is trimmed.
                FuncLog.ToastLong(BeanFactory.activity, scanResult.Text);

                qrcode = scanResult.Text;

                int pos = qrcode.IndexOf("mac=");

                if(pos >= 0)
                {
                    qrcode = qrcode.Substring(pos + "mac=".Length);
                }

                await RegisterGateway(qrcode);

            }
            catch (Exception ex)
            {                
                FuncLog.LogWrite(ex);
            }

            return string.Empty;
        }

        // Registers a gateway from a product code. Codes of 1 to 20 characters are looked up on
        // the server, and the first returned row supplies the dashboard names, group ids, MAC
        // address and registration code. When the registration code is non-empty, the user names
        // one or two dashboards, each unique among the current groups, and confirms
        // re-registration of a known MAC. After AddControllerQRCodeAsync succeeds, the returned
        // group becomes the saved group and MainActivity restarts with a cleared group list.
        private async Task RegisterGateway(string pData)
        {
            string mac = string.Empty;
            string regSerial = pData;
            
            try
            {
                // Length gate: an empty code or a 21-character code is rejected with the same
                // error as an unknown code.
                if (regSerial.Length >= 1 && regSerial.Length <= 20)
                {
                    NodeResult nodeResult = await PelteLin.REST.DMLGateway.GetQRCodeInformation(regSerial);

                    if(nodeResult.dataTable != null && nodeResult.dataTable.Rows.Count > 0)                    
                    {
                        // 새로운 게이트웨이 등록
                        DataRow dr = nodeResult.dataTable.Rows[0];

                        string groupName = dr["group_name"].ToString();
                        string groupName2 = dr["group_name2"].ToString();
                        string qrGroupID = dr["reg_group_id"].ToString();
                        string qrGroupID2 = dr["reg_group_id2"].ToString();
                        mac = dr["mac"].ToString();
                        string regCode = dr["reg_code"].ToString();

                        // An empty server group name is replaced by the product code, which is
                        // then offered to the user as the default name.
                        if (groupName == "")
                        {
                            groupName = string.Format("{0}", pData);
                        }

                        // An empty registration code skips all prompts and registers with the
                        // names from the server.
                        if(regCode != "")
                        {
                            while (true)
                            {
                                string result = await FuncLog.AlertStringAsync(this, "대시보드 이름 입력", $"사용하실 대시보드 이름을 입력하세요.", groupName, "대시보드 이름");
                                if (result == string.Empty)
                                {
                                    await PelteLin.Common.FuncLog.AlertAsync(this, "알림", $"제품 등록이 취소되었습니다.");
                                    return;
                                }

                                // The name check is an exact, case-sensitive match against
                                // BeanFactory.Current.listGroup. A taken name shows an alert and
                                // the prompt repeats, and an empty entry cancels the registration.
                                NodeGroup nodeGroup = BeanFactory.Current.listGroup.Find(n => n.groupName == result);
                                if (nodeGroup != null)
                                {
                                    await PelteLin.Common.FuncLog.AlertAsync(this, "알림", $"이미 사용 중인 대시보드 이름입니다.\r\n사용하지 않는 이름으로 입력하세요.");
                                    continue;
                                }

                                groupName = result;
                                break;
                            }

                            // A second dashboard is named only when the server row has a second
                            // group id.
                            if (qrGroupID2 != "")
                            {
                                while (true)
                                {
                                    string result2 = await FuncLog.AlertStringAsync(this, "2번째 대시보드 이름 입력", $"사용하실 2번째 대시보드 이름을 입력하세요.", groupName2, "2번째 대시보드 이름");
                                    if (result2 == string.Empty)
                                    {
                                        await PelteLin.Common.FuncLog.AlertAsync(this, "알림", $"제품 등록이 취소되었습니다.");
                                        return;
                                    }

                                    NodeGroup nodeGroup2 = BeanFactory.Current.listGroup.Find(n => n.groupName == result2);
                                    if (nodeGroup2 != null)
                                    {
                                        await PelteLin.Common.FuncLog.AlertAsync(this, "알림", $"이미 사용 중인 대시보드 이름입니다.\r\n사용하지 않는 이름으로 입력하세요.");
                                        continue;
                                    }

                                    groupName2 = result2;
                                    break;
                                }
                            }

                            // A MAC that is already in the gateway list needs explicit
                            // confirmation; the warning states that re-registering deletes all its
                            // data, including automatic operation settings.
                            NodeGateway findGwMac = BeanFactory.Current.listGateway.Find(n => n.mac_address == mac);
                            if (findGwMac != null)
                            {
                                bool bRet = await FuncLog.AlertSelectAsync(this, "확인", $"이미 등록된 제어기입니다.\r\n다시 등록하시면 자동 동작 설정을 포함한 모든 정보가 삭제됩니다.\r\n그래도 다시 등록 하시겠습니까?", "확인", "취소");

                                if(bRet == false)
                                {
                                    await PelteLin.Common.FuncLog.AlertAsync(this, "알림", $"제품 등록이 취소되었습니다.");
                                    return;
                                }
                            }
                        }

                        txtProgressBar.Text = "제품을 등록 중입니다.";
                        layProgressBar.Visibility = ViewStates.Visible;
                        // Registration is made for the current store. The overlay stays visible
                        // during the call and the waits that follow.
                        Const.Result rst = await DMLGateway.AddControllerQRCodeAsync(regSerial, groupName, groupName2, BeanFactory.Current.nodeStore.store_id);

                        layProgressBar.Visibility = ViewStates.Visible;

                        await Task.Delay(1000);

                        // On success the waits add up: 1000 ms before this check, then six 1000 ms
                        // delays and one 2000 ms delay, 9000 ms in all, plus 1000 ms for the
                        // posted action, so about 10 s pass before the restart.
                        if (rst.result)
                        {
                            await Task.Delay(1000);
                            await Task.Delay(1000);
                            await Task.Delay(1000);
                            await Task.Delay(1000);
                            await Task.Delay(1000);
                            await Task.Delay(1000);
                            await Task.Delay(2000);

                            // 아주 짧은 지연
                            Handler handler = new Handler(Looper.MainLooper);
                            Action action = () =>
                            {
                                PelteLin.Common.FuncLog.ToastShort(this, $"제품 등록이 완료 되었습니다.");

                                // The new group id is saved as action_group_id and set on the
                                // current group, so the restarted screen opens on it. Setting
                                // listGroup to null makes getGroupList fetch the groups again.
                                string groupid = rst.dic["group_id"].ToString();
                                FuncSystem.setPreferences(this, Const.eSaveKey.action_group_id.ToString(), groupid);
                                BeanFactory.Current.nodeGroup.groupID = groupid;

                                // groupList 초기화
                                BeanFactory.Current.listGroup = null;

                                Intent intent = new Intent(this, typeof(MainActivity));
                                StartActivityForResult(intent, 0);
                                Finish();

                                layProgressBar.Visibility = ViewStates.Gone;
                            };
                            handler.PostDelayed(action, 1000);
                        }
                        else
                        {
                            // On failure the overlay is hidden and the server's message is shown.
                            layProgressBar.Visibility = ViewStates.Gone;
                            await PelteLin.Common.FuncLog.AlertAsync(this, "에러", rst.message);
                        }
                    }
                    else
                    {
                        await PelteLin.Common.FuncLog.AlertAsync(this, "에러", $"등록 할 수 없는 제품 코드 입니다.");
                    }
                    
                }
                else
                {
                    await PelteLin.Common.FuncLog.AlertAsync(this, "에러", $"등록 할 수 없는 제품 코드 입니다.");
                }

            }
            catch (Exception ex)
            {
                // Any exception here is logged and reported with a generic registration error
                // alert.
                FuncLog.LogWrite(ex);
                await PelteLin.Common.FuncLog.AlertAsync(this, "에러", $"제품 등록 에러");
            }
        }
        // Starts an activity of the given type 10 ms later from the main looper. The try covers
        // only the posting, so true means the start was queued, not that the activity opened.
        bool ShowActivity(Type pType)
        {
            // 아주 짧은 지연
            Handler handler = new Handler(Looper.MainLooper);
            try
            {
                Action action = () =>
                {
                    Intent intent = new Intent(this, pType);
                    StartActivityForResult(intent, 0);
                };
                handler.PostDelayed(action, 10);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
                return false;
            }

            return true;
        }

        // Intent variant of the same delayed start, used when the screen needs extras.
        bool ShowActivity(Android.Content.Intent intent)
        {
            // 아주 짧은 지연
            Handler handler = new Handler(Looper.MainLooper);
            try
            {
                Action action = () =>
                {
                    StartActivityForResult(intent, 0);
                };
                handler.PostDelayed(action, 10);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
                return false;
            }

            return true;
        }

        // Reloads the page chosen in the spinner. The fragment is taken by the spinner's
        // SelectedItemPosition and stored as BeanFactory.Current.listMainGroup before its
        // RefreshList is awaited. pShowProgress only decides whether the progress bar is shown
        // here, and pCCTVRefresh is passed on to the fragment. The refresh button and
        // ControlComplete pass false, false; the relay branch of OnClick passes true, true.
        public async Task RefreshList(bool pShowProgress = true, bool pCCTVRefresh = true)
        {
            try
            {
                if (PelteLin.Common.FuncSystem.IsRestartApp(this) == true)
                    Finish();

                if(pShowProgress && progressBar != null)
                    progressBar.Visibility = ViewStates.Visible;

                BeanFactory.Current.listMainGroup = (PelteLin.SubActivity.Fragments.ListMainGroup)mMainPagerAdapter.GetItem(mCboGroup.SelectedItemPosition);

                await BeanFactory.Current.listMainGroup.RefreshList(pCCTVRefresh);
            }
            catch (Exception ex)
            {
                progressBar.Visibility = ViewStates.Gone;
                FuncLog.LogWrite(ex);
            }
        }

        // Sets the pager page, which in turn fires ViewPagerCallback. A negative index closes the
        // activity instead, so MovePage(-1) finishes it; indices are not checked against the page
        // count here.
        public void MovePage(int pPage = 0)
        {
            if(pPage < 0)
            {
                this.Finish();
                return;
            }

            mViewPager.CurrentItem = pPage;
        }

        private void MListGroupAdapter_OnMove(object sender, NodeGroupUnit e)
        {

        }

        private void MListGroupAdapter_OnMoveComplete(object sender, List<object> e)
        {

        }
    }
}
