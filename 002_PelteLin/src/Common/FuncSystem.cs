/*
 * Android helpers for device identity, push notifications, network and location state,
 * preferences, activity launching and the soft keyboard. getPhoneInfo fills the shared
 * BeanFactory.PhoneInfo. SendNotificationNew calls it, together with a user-auth lookup, when
 * BeanFactory.User has no user ID yet, and then reads that auth to decide whether to post a
 * notification and with which channel. IsRestartApp checks the same shared state,
 * FuncHttpUtilManager.url_prex and BeanFactory.User.UserID, and calls RestartApp, which relaunches
 * the app and ends the process. Most methods catch their own exceptions instead of throwing.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Util;
using Android.Telephony;
using Android.Content;
using Android.Content.PM;
using Android.Locations;
using AndroidX.Core.App;
using Android.Media;
using SettingsAlarm;
using PelteLin.REST;

namespace PelteLin.Common
{
    internal class FuncSystem : Android.App.Activity
    {
        #region "휴대폰 정보"
        /// <summary>
        /// 휴대폰 정보 가져오기
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool getPhoneInfo(Android.Content.Context c)
        {
            // The identifiers land in BeanFactory.PhoneInfo. The method returns true whether or
            // not a step throws, and fields set before a failure keep their new values.
            try
            {
                TelephonyManager telephonyManager = (TelephonyManager)c.GetSystemService(Android.Content.Context.TelephonyService);
                BeanFactory.PhoneInfo.PhoneNumber = telephonyManager.Line1Number;
                BeanFactory.PhoneInfo.Manufacturer = Build.Manufacturer;
                BeanFactory.PhoneInfo.Model = Build.Model;
                BeanFactory.PhoneInfo.AndoridID = Android.Provider.Settings.Secure.GetString(c.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
                BeanFactory.PhoneInfo.OSVersion = Build.VERSION.Release;
                BeanFactory.PhoneInfo.SDKLevel = Build.VERSION.Sdk;

                // A number in international form loses its first three characters and gains a
                // leading zero, so "+821012345678" becomes "01012345678". The null and Length > 4
                // test keeps Substring(3) in range.
                if (BeanFactory.PhoneInfo.PhoneNumber != null && BeanFactory.PhoneInfo.PhoneNumber.Length > 4)
                {
                    if (BeanFactory.PhoneInfo.PhoneNumber.Substring(0, 1) == "+")
                    {
                        BeanFactory.PhoneInfo.PhoneNumber = "0" + BeanFactory.PhoneInfo.PhoneNumber.Substring(3);
                    }
                    else if (BeanFactory.PhoneInfo.PhoneNumber.Substring(0, 3) == "+82")
                    {
                        BeanFactory.PhoneInfo.PhoneNumber = "0" + BeanFactory.PhoneInfo.PhoneNumber.Substring(3);
                    }
                }

                try
                {
                    //IMEI가 없는 단말일때 java.lang.SecurityException 발생
                    BeanFactory.PhoneInfo.IMEI = telephonyManager.Imei;
                }
                catch (System.Exception es)
                {
                    // If the IMEI read fails, the IMEI field takes the Android ID, or the phone
                    // number when the Android ID is empty, so later steps still find an identifier
                    // there.
                    System.Console.WriteLine(es.StackTrace);
                    try
                    {
                        if (BeanFactory.PhoneInfo.AndoridID != string.Empty)
                        {
                            BeanFactory.PhoneInfo.IMEI = BeanFactory.PhoneInfo.AndoridID;
                        }
                        else
                        {
                            BeanFactory.PhoneInfo.IMEI = BeanFactory.PhoneInfo.PhoneNumber;
                        }
                    }
                    catch (System.Exception fallbackEx)
                    {
                        System.Console.WriteLine(fallbackEx.StackTrace);
                    }
                }

                // An empty phone number is filled from the IMEI, or else from the Android ID. This
                // runs after the IMEI fallback, which may already have copied the Android ID into
                // IMEI.
                if (BeanFactory.PhoneInfo.PhoneNumber == null || BeanFactory.PhoneInfo.PhoneNumber == string.Empty)
                {
                    if (BeanFactory.PhoneInfo.IMEI == null || BeanFactory.PhoneInfo.IMEI == string.Empty)
                    {
                        BeanFactory.PhoneInfo.PhoneNumber = BeanFactory.PhoneInfo.AndoridID;
                    }
                    else
                    {
                        BeanFactory.PhoneInfo.PhoneNumber = BeanFactory.PhoneInfo.IMEI;
                    }
                }
                return true;
            }
            catch (System.Exception es)
            {
                // The failure is only printed, and the method still reports true.
                System.Console.WriteLine(es.StackTrace);
                return true;
            }
        }
        #endregion
        #region "화이어베이스 노티 1.0.1"
        public static void SendNotificationNew(Android.Content.Context context, string pTitle, string pBody,
            string pUserID, string pStoreID, string pKindID, string pGroupID, string pCCTVID, string pcontrollerID, string pImageURL, string pAlarm, bool pAutoCancel = true)
        {
            // Android 버전에 따라 채널 ID와 채널 이름 결정하기 
            string _channel_id = string.Empty;
            string channel_id_def = "channel";
            string channel_id_arm = "channelAlarm";
            string channel_name_def = "Channel Name";
            string channel_name_arm = "Channel Name Alarm";
            string group_Key = "remoteFarm";
            // The notify ID derived from the kind ID is also the PendingIntent request code.
            // Pushes with the same derived ID therefore replace each other's notification and
            // intent extras.
            int nNotifyID = FuncMath.Vali(pKindID);

            try
            {
                // When no user ID is held in memory, the server prefix (if missing), device info
                // and user auth are loaded first, using pUserID from the push. This gives the
                // IsAutoAlarm and IsSiren checks below data to read.
                if (BeanFactory.User.UserID == string.Empty)
                {
                    if (FuncHttpUtilManager.url_prex == null || FuncHttpUtilManager.url_prex == string.Empty)
                    {
                        FuncHttpUtilManager.url_prex = "https://remotecounter.example:8443/RemoteShop/RemoteShop2_v1";
                    }
                    getPhoneInfo(context);
                    BeanFactory.User.UserID = pUserID;
                    BeanFactory.User.UserAuth = PelteLin.REST.DMLUser.GetListAuthStoreFromUserIDPhone(pUserID);
                }
                // A null UserAuth skips both checks, so the notification is posted and pAlarm
                // keeps the value the caller passed.
                if (BeanFactory.User.UserAuth != null && BeanFactory.User.UserAuth.IsAutoAlarm == false)
                {
                    FuncLog.LogWrite("IsAutoAlarm No", null);
                    return;
                }
                else
                {
                    FuncLog.LogWrite("IsAutoAlarm Yes", null);
                }

                if (BeanFactory.User.UserAuth != null && BeanFactory.User.UserAuth.IsSiren == false)
                {
                    // Forcing "N" sends every later branch down the default channel and the short
                    // vibration path.
                    pAlarm="N";
                }

                var intent = new Intent(context, typeof(MainActivity));
                intent.PutExtra("notify_id", pKindID);
                intent.PutExtra("notify_user_id", pUserID);
                intent.PutExtra("notify_store_id", pStoreID);
                intent.PutExtra("notify_group_id", pGroupID);
                intent.PutExtra("notify_cctv_id",pCCTVID);
                intent.PutExtra("notify_controller_mac",pcontrollerID);
                
                // A mutability flag is required for PendingIntents from Android 12. UpdateCurrent
                // makes an existing PendingIntent with the same request code carry these new
                // extras.
                var pendingIntent = PendingIntent.GetActivity(context, nNotifyID, intent, PendingIntentFlags.Immutable | PendingIntentFlags.UpdateCurrent);

                // (1) NotificationManager 얻어오기

                NotificationManager notificationManager = (NotificationManager)context.GetSystemService(Context.NotificationService);

                // (2) NotificationCompat.Builder 객체 생성하기 
                NotificationCompat.Builder builder;

                //Android 버전에 따라 분기 처리하기 
                if (Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.O)
                {
                    // From API 26 the channel, not the builder, controls sound and vibration. Both
                    // channel objects are built, but only the one chosen by pAlarm is registered,
                    // and _channel_id names it. The system keeps a channel's sound and vibration
                    // once it exists, so changed values only apply where the channel is created
                    // for the first time. Below API 26 _channel_id stays empty.
                    NotificationChannel channel_def = new NotificationChannel(channel_id_def, channel_name_def, NotificationImportance.High);
                    NotificationChannel channel_arm = new NotificationChannel(channel_id_arm, channel_name_arm, NotificationImportance.High);
                    if (pAlarm == "Y")
                    {
                        // Pattern values alternate wait and vibrate times in milliseconds: six
                        // pairs of 200 ms off and 800 ms on, about 6 seconds in all.
                        channel_arm.SetVibrationPattern(new long[] { 200, 800, 200, 800, 200, 800, 200, 800, 200, 800, 200, 800 });

                        // The sound URI addresses the bundled raw resource by its numeric resource
                        // ID within this package.
                        channel_arm.SetSound(Android.Net.Uri.Parse("android.resource://" + context.PackageName + "/" + SettingsAlarm.Resource.Raw.siren_01), new Android.Media.AudioAttributes.Builder()
        .SetContentType(AudioContentType.Music)
        .SetLegacyStreamType(Stream.Notification)
        .SetUsage(AudioUsageKind.NotificationEvent)
        .Build());
                        notificationManager.CreateNotificationChannel(channel_arm);
                        _channel_id = channel_id_arm;
                    }
                    else
                    {
                        // A one-second wait, then two seconds of vibration.
                        channel_def.SetVibrationPattern(new long[] { 1000, 2000 });
                        notificationManager.CreateNotificationChannel(channel_def);
                        _channel_id = channel_id_def;
                    }
                }

                // On API 26 and later the builder is tied to the channel registered above.
                builder = new NotificationCompat.Builder(context, _channel_id);
                builder.SetContentIntent(pendingIntent);

                var bigTextStyle = new NotificationCompat.BigTextStyle(builder);
                 
                // The image address is the server prefix with one path segment swapped, followed
                // by pImageURL. A download exception or a null bitmap leaves a notification
                // without a picture.
                if (pImageURL != "")
                {
                    try
                    {
                        Android.Graphics.Bitmap bitmap = FuncHttpUtilManager.GetImageBitmapFromUrl(string.Format("{0}/{1}", FuncHttpUtilManager.url_prex.Replace("RemoteShop2_v1", "RemoteShop2/ALARM/SCHEDULE_LOCAL"), pImageURL));
                        if (bitmap != null)
                        {
                            // This style is set on the same builder after the big-text style was
                            // created, and a builder carries one style at a time.
                            NotificationCompat.BigPictureStyle pictureStyle = new NotificationCompat.BigPictureStyle(builder);
                            pictureStyle.BigPicture(bitmap);
                            pictureStyle.SetSummaryText(pBody);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        System.Console.WriteLine(ex.StackTrace);
                    }
                }

                // The expanded view shows the title, the user ID as its summary line, and the full
                // body.
                bigTextStyle.SetBigContentTitle(pTitle);
                bigTextStyle.SetSummaryText(pUserID);
                bigTextStyle.BigText(pBody);

                builder.SetContentTitle(pTitle);
                builder.SetContentText(pBody);
                builder.SetGroup(group_Key);

                // Builder sound and vibration take effect only below API 26, where channels don't
                // exist. The siren pattern repeats 2-second pauses and 8-second vibrations.
                if (pAlarm == "Y")
                {
                    var uri = Android.Net.Uri.Parse("android.resource://" + context.PackageName + "/" + SettingsAlarm.Resource.Raw.siren_01);
                    builder.SetSound(uri);
                    builder.SetVibrate(new long[] { 2000, 8000, 2000, 8000, 2000, 8000, 2000, 8000, 2000, 8000, 2000, 8000, 2000, 8000, 2000, 8000, 2000, 8000, 2000, 8000, 2000, 8000, 2000, 8000, 2000, 8000, 2000, 8000, 2000, 8000, 2000, 8000, 2000, 8000, 2000, 8000 });
                }
                else
                {
                    builder.SetVibrate(new long[] { 1000, 2000 });
                }

                builder.SetSmallIcon(Resource.Drawable.sm_icon);
                builder.SetTicker(context.GetString(Resource.String.app_name));
                builder.SetGroup(group_Key);
                // Public visibility lets the full content show on the lock screen.
                builder.SetVisibility((int)NotificationVisibility.Public);

                // The group summary always uses the default channel and fixed ID -1, so each push
                // refreshes the single summary for group_Key; a push whose kind ID parses to 0
                // keeps its own notification.
                Notification summaryNotification =
                        new NotificationCompat.Builder(context, channel_id_def)
                        .SetContentTitle(context.GetString(Resource.String.str_app_name))
                        .SetSmallIcon(Resource.Drawable.sm_icon)
                        .SetGroup(group_Key)
                        .SetGroupSummary(true)
                        .Build();

                NotificationManagerCompat notificationManagerCompat = NotificationManagerCompat.From(context);
                // The child notification is posted before the summary that groups it.
                notificationManagerCompat.Notify(nNotifyID, builder.Build());
                notificationManagerCompat.Notify(-1, summaryNotification);
            }
            catch (System.Exception ex)
            {
                // Any failure is logged and ends the method without rethrowing, so a notification
                // may not be posted.
                FuncLog.LogWrite(ex, null);
            }
        }
        #endregion


        /// <summary>
        /// 네트워크 타입 얻기
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static Android.Net.ConnectivityType getNetworkType(Android.Content.Context c)
        {
            // Returns the type of the active network. Dummy stands for both no active network and
            // a failed lookup.
            try
            {
                Android.Net.ConnectivityManager cm = (Android.Net.ConnectivityManager)c.GetSystemService(Context.ConnectivityService);
                Android.Net.NetworkInfo networkInfo = cm.ActiveNetworkInfo;

                if (networkInfo != null)
                {
                    return networkInfo.Type;
                }
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.StackTrace);
                return Android.Net.ConnectivityType.Dummy;
            }

            return Android.Net.ConnectivityType.Dummy;
        }

        /// <summary>
        /// 무선이 실행 중인지 체크
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool WifiDisable(Android.Content.Context c)
        {
            // Returns true when the unregister call completes, and false when any step throws,
            // after printing the stack trace.
            try
            {
                Android.Net.ConnectivityManager cm = (Android.Net.ConnectivityManager)c.GetSystemService(Context.ConnectivityService);
                Android.Net.ConnectivityManager.NetworkCallback networkCallback = new Android.Net.ConnectivityManager.NetworkCallback();
                cm.UnregisterNetworkCallback(networkCallback);
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.StackTrace);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 네트워크 이름 얻기
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static string getNetworkName(Android.Content.Context c)
        {
            try
            {
                TelephonyManager tm = (TelephonyManager)c.GetSystemService(Context.TelephonyService);
                // Maps the telephony network type to a generation label. Any type not listed gives
                // "Unknown", while an exception gives an empty string, so callers can tell the two
                // cases apart.
                switch (tm.NetworkType)
                {
                    case NetworkType.Gprs:      // GPRS
                    case NetworkType.Edge:      // EDGE
                    case NetworkType.Iden:      // iDEN
                    case NetworkType.Cdma:      // CDMA: Either IS95A or IS95B
                    case NetworkType.OneXrtt:   // 1xRTT
                        return "2G";
                    case NetworkType.Umts:      // UMTS
                    case NetworkType.Hsdpa:     // HSDPA
                    case NetworkType.Hsupa:     // HSUPA
                    case NetworkType.Hspa:      // HSPA
                    case NetworkType.Ehrpd:     // eHRPD
                    case NetworkType.Hspap:     // HSPA+
                    case NetworkType.Evdo0:     // EVDO revision 0
                    case NetworkType.EvdoA:     // EVDO revision A
                    case NetworkType.EvdoB:     // EVDO revision B
                        return "3G";
                    case NetworkType.Lte:       // LTE
                        return "4G";
                    default:
                        return "Unknown";
                }
            }
            catch (System.Exception)
            {
            }
            return "";
        }       // 네트워크 이름 얻기

        #region "위치정보 설정여부 확인"
        /// <summary>
        /// 위치정보 설정여부 확인
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static bool getLocationSetting(Android.Content.Context context)
        {
            try
            {
                LocationManager locationManager = (LocationManager)context.GetSystemService(Context.LocationService);

                bool bGPS = false;
                bool bNetwork = false;

                // Each provider is queried in its own try, so an exception from one still leaves
                // the other's result usable. A failed query counts as disabled.
                try
                {
                    bGPS = locationManager.IsProviderEnabled(LocationManager.GpsProvider);
                }
                catch (System.Exception ex)
                {
                    FuncLog.LogWrite(ex, null);
                }

                try
                {
                    bNetwork = locationManager.IsProviderEnabled(LocationManager.NetworkProvider);
                }
                catch (System.Exception ex)
                {
                    FuncLog.LogWrite(ex, null);
                }

                // Location counts as on when either the GPS or the network provider is enabled.
                // The outer false also covers a failure to get the LocationManager.
                if (bGPS == false && bNetwork == false)
                {
                    return false;
                }

                return true;
            }
            catch (System.Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }

            return false;
        }
        #endregion

        #region "앱 재시작"
        /// <summary>
        /// 앱 재시작
        /// </summary>
        /// <param name="context"></param>
        public static void RestartApp(Android.Content.Context context)
        {
            try
            {
                PackageManager packageManager = context.PackageManager;
                // GetLaunchIntentForPackage returns null when the package has no launch activity,
                // and that case ends in the catch below.
                Intent intent = packageManager.GetLaunchIntentForPackage(context.PackageName);
                // ClearTop removes activities above the launched one, and NewTask lets a context
                // that is not an Activity start it.
                intent.SetFlags(ActivityFlags.ClearTop);
                intent.AddFlags(ActivityFlags.NewTask);
                context.StartActivity(intent);
                // The process ends right after the start request, so the relaunched app runs in a
                // new process in which static state such as BeanFactory and url_prex starts over.
                Java.Lang.JavaSystem.Exit(0);
            }
            catch (System.Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }
        }
        #endregion

        #region "Preferences"
        /// <summary>
        /// set String
        /// </summary>
        /// <param name="pContext"></param>
        /// <param name="pKey"></param>
        /// <param name="pValue"></param>
        /// <returns></returns>
        public static bool setPreferences(Android.Content.Context pContext, string pKey, string pValue)
        {
            try
            {
                // Uses the app's default shared preferences. Commit writes synchronously, but its
                // result is not checked, so true only means nothing threw.
                Android.Content.ISharedPreferences pr = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(pContext);
                var editor = pr.Edit();

                editor.PutString(pKey, pValue);
                editor.Commit();

                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// set int
        /// </summary>
        /// <param name="pContext"></param>
        /// <param name="pKey"></param>
        /// <param name="pValue"></param>
        /// <returns></returns>
        public static bool setPreferences(Android.Content.Context pContext, string pKey, int pValue)
        {
            try
            {
                Android.Content.ISharedPreferences pr = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(pContext);
                var editor = pr.Edit();

                // Stores an int. Reading this key with getPreferencesString throws inside that
                // method and yields "".
                editor.PutInt(pKey, pValue);
                editor.Commit();

                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// 저장된 String
        /// </summary>
        /// <param name="pContext"></param>
        /// <param name="pKey"></param>
        /// <returns></returns>
        public static string getPreferencesString(Android.Content.Context pContext, string pKey)
        {
            try
            {
                Android.Content.ISharedPreferences pr = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(pContext);
                // A missing key returns "", the same as a stored empty string.
                return pr.GetString(pKey, "");
            }
            catch
            {
                return "";
            }
        }
        public static int getPreferencesInt(Android.Content.Context pContext, string pKey)
        {
            try
            {

                Android.Content.ISharedPreferences pr = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(pContext);
                // 0 comes back both for a missing key and on failure.
                return pr.GetInt(pKey, 0);
            }
            catch
            {
                return 0;
            }
        }


        #endregion
        #region "Activity Show"
        /// <summary>
        /// 기본
        /// </summary>
        /// <param name="pContext"></param>
        /// <param name="pType"></param>
        /// <returns></returns>
        public static bool ShowActivity(Android.Content.Context pContext, System.Type pType)
        {
            try
            {
                // The progress dialog opens at once, and the activity starts on the main looper
                // about 10 ms later, closing the dialog. By then this method has returned true, so
                // true only means the start was scheduled.
                FuncLog.AlertProgress(pContext, "\r\n잠시만 기다려 주십시요.");

                Android.OS.Handler handler = new Android.OS.Handler(Android.OS.Looper.MainLooper);
                Action runnable = new Action(() => 
                {
                    // The intent is built inside the posted action from the activity type pType.
                    var intent = new Android.Content.Intent(pContext, pType);
                    pContext.StartActivity(intent);

                    FuncLog.AlertProgressEnd("\r\n잠시만 기다려 주십시요.");
                });
                handler.PostDelayed(runnable, 10);
            }
            catch (System.Exception ex)
            {
                FuncLog.AlertProgressEnd("\r\n잠시만 기다려 주십시요.");
                FuncLog.LogWrite(ex, null);
                return false;
            }

            return true;
        }
        /// <summary>
        /// intent
        /// </summary>
        /// <param name="pContext"></param>
        /// <param name="pIntent"></param>
        /// <returns></returns>
        public static bool ShowActivity(Android.Content.Context pContext, Android.Content.Intent pIntent)
        {
            try
            {
                FuncLog.AlertProgress(pContext, "\r\n잠시만 기다려 주십시요.");

                Android.OS.Handler handler = new Android.OS.Handler(Android.OS.Looper.MainLooper);
                Action runnable = new Action(() =>
                {
                    // The caller's intent is started as given, with its own extras and flags.
                    pContext.StartActivity(pIntent);

                    FuncLog.AlertProgressEnd("\r\n잠시만 기다려 주십시요.");
                });
                handler.PostDelayed(runnable, 10);
            }
            catch (System.Exception ex)
            {
                // The dialog is closed here because, after a throw, the posted action that would
                // close it was never scheduled.
                FuncLog.AlertProgressEnd("\r\n잠시만 기다려 주십시요.");
                FuncLog.LogWrite(ex, null);
                return false;
            }

            return true;
        }
        #endregion
        #region "Check, ReStart App"
        #region "백그라운드 체크"
        /// <summary>
        /// 백그라운드 체크
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static bool isAppIsInBackground(Android.Content.Context context)
        {
            // The result starts as background and turns false only when this package is found in
            // the foreground.
            bool isInBackground = true;
            ActivityManager am = (ActivityManager)context.GetSystemService(Context.ActivityService);
            // API 21 and later scan the running processes. A foreground process counts only if its
            // package list contains this package name.
            if ((int)Build.VERSION.SdkInt > 20)
            {
                var runningProcesses = am.RunningAppProcesses;

                foreach (var processInfo in runningProcesses)
                {
                    if (processInfo.Importance == Android.App.Importance.Foreground)
                    {
                        foreach (var activeProcess in processInfo.PkgList)
                        {
                            if (activeProcess == context.PackageName)
                            {
                                isInBackground = false;
                            }
                        }
                    }
                }
            }
            else
            {
                // Older versions compare the top activity of the most recent task with this
                // package.
                IList<ActivityManager.RunningTaskInfo> runningTasks = am.GetRunningTasks(1);
                ComponentName foregroundTaskInfo = runningTasks[0].TopActivity;

                if (foregroundTaskInfo.PackageName == context.PackageName)
                {
                    isInBackground = false;
                }
            }
            return isInBackground;
        }
        #endregion
        #region "IsRestartApp"
        public static bool IsRestartApp(Android.Content.Context context)
        {
            try
            {
                // Without a context nothing can be restarted, so false is returned.
                if (context == null)
                {
                    return false;
                }

                // A missing server prefix or user ID, checked in that order, means the in-memory
                // state is gone, and the app is relaunched. When RestartApp succeeds it ends the
                // process, so the true return is reached only if RestartApp fails and logs the
                // error.
                if (FuncHttpUtilManager.url_prex == null)
                {
                    RestartApp(context);
                    return true;
                }
                else if (FuncHttpUtilManager.url_prex == string.Empty)
                {
                    RestartApp(context);
                    return true;
                }
                else if (BeanFactory.User.UserID == null)
                {
                    RestartApp(context);
                    return true;
                }
                else if (BeanFactory.User.UserID == string.Empty)
                {
                    RestartApp(context);
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }
            return false; 
        }


        #endregion
#endregion
        #region "Vibrator"
        /// <summary>
        /// 진동
        /// </summary>
        /// <param name="c"></param>
        public static void Vibrator(Android.Content.Context c, int pMiliseconds = 30)
        {
            try
            {
                // API 26 and later take a VibrationEffect at default amplitude, while older
                // versions use the millisecond overload. With the default argument the phone
                // vibrates for 30 ms.
                Android.OS.Vibrator vibrator = (Android.OS.Vibrator)c.GetSystemService(Context.VibratorService);
                if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
                {
                    vibrator.Vibrate(VibrationEffect.CreateOneShot(pMiliseconds, VibrationEffect.DefaultAmplitude));
                }
                else
                {
                    vibrator.Vibrate(pMiliseconds);
                }
            }
            catch (System.Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }
        }
        #endregion
        #region "키보드"
        /// <summary>
        /// 키보드 보이기
        /// </summary>
        /// <param name="activity"></param>
        /// <param name="view"></param>
        public static void showSoftKeyboard(Android.App.Activity activity, Android.Views.View view, int pDelayed = 100)
        {
            // The steps run on the main looper after pDelayed ms, 100 by default. RequestFocus
            // comes first because the input method shows for the focused view, and the forced
            // toggle follows as a second request to raise the keyboard.
            Android.OS.Handler handler = new Android.OS.Handler(Android.OS.Looper.MainLooper);
            Action runnable = new Action(() => {
                Android.Views.InputMethods.InputMethodManager imm = (Android.Views.InputMethods.InputMethodManager)activity.GetSystemService(Context.InputMethodService);
                view.RequestFocus();
                imm.ShowSoftInput(view, Android.Views.InputMethods.ShowFlags.Implicit);
                imm.ToggleSoftInput(Android.Views.InputMethods.ShowFlags.Forced, Android.Views.InputMethods.HideSoftInputFlags.ImplicitOnly);
            });
            
            handler.PostDelayed(runnable, pDelayed);
        }

        /// <summary>
        /// 키보드 보이기
        /// </summary>
        /// <param name="pRoot"></param>
        /// <param name="view"></param>
        public static void showSoftKeyboard(Android.Views.View pRoot, Android.Views.View view, int pDelayed = 100)
        {
            // Same steps as the Activity overload, with the InputMethodManager taken from pRoot's
            // context.
            Android.OS.Handler handler = new Android.OS.Handler(Android.OS.Looper.MainLooper);
            Action runnable = new Action(() => {
                Android.Views.InputMethods.InputMethodManager imm = (Android.Views.InputMethods.InputMethodManager)pRoot.Context.GetSystemService(Context.InputMethodService);
                view.RequestFocus();
                imm.ShowSoftInput(view, Android.Views.InputMethods.ShowFlags.Implicit);
                imm.ToggleSoftInput(Android.Views.InputMethods.ShowFlags.Forced, Android.Views.InputMethods.HideSoftInputFlags.ImplicitOnly);
            });

            handler.PostDelayed(runnable, pDelayed);
        }
        /// <summary>
        /// 키보드 보이기
        /// </summary>
        /// <param name="pContext"></param>
        /// <param name="view"></param>
        public static void showSoftKeyboard(Android.Content.Context pContext, Android.Views.View view, int pDelayed = 100)
        {
            // Same steps, with the InputMethodManager taken from pContext.
            Android.OS.Handler handler = new Android.OS.Handler(Android.OS.Looper.MainLooper);
            Action runnable = new Action(() => {
                Android.Views.InputMethods.InputMethodManager imm = (Android.Views.InputMethods.InputMethodManager)pContext.GetSystemService(Context.InputMethodService);
                view.RequestFocus();
                imm.ShowSoftInput(view, Android.Views.InputMethods.ShowFlags.Implicit);
                imm.ToggleSoftInput(Android.Views.InputMethods.ShowFlags.Forced, Android.Views.InputMethods.HideSoftInputFlags.ImplicitOnly);
            });
            handler.PostDelayed(runnable, pDelayed);
        }
        /// <summary>
        /// 키보드 숨기기
        /// </summary>
        /// <param name="activity"></param>
        /// <param name="view"></param>
        public static void hideSoftKeyboard(Android.App.Activity activity, Android.Views.View view)
        {
            // Nothing happens when no view has focus. Hiding uses the window token of the
            // currently focused view.
            Android.Views.View viewCurrent = activity.CurrentFocus;
            if (viewCurrent != null)
            {
                Android.Views.InputMethods.InputMethodManager imm = (Android.Views.InputMethods.InputMethodManager)activity.GetSystemService(Context.InputMethodService);
                // The toggle comes before the hide call, so a keyboard the toggle opens (one that
                // was already hidden) is hidden again.
                imm.ToggleSoftInput(Android.Views.InputMethods.ShowFlags.Implicit, 0);
                imm.HideSoftInputFromWindow(viewCurrent.WindowToken, 0);
            }
        }
        public static void hideSoftKeyboard(Android.Views.View pRoot, Android.Views.View view)
        {
            // The token comes from pRoot's window, so a root of the same window serves. A null
            // pRoot does nothing.
            if (pRoot != null)
            {
                Android.Views.InputMethods.InputMethodManager imm = (Android.Views.InputMethods.InputMethodManager)pRoot.Context.GetSystemService(Context.InputMethodService);
                imm.ToggleSoftInput(Android.Views.InputMethods.ShowFlags.Implicit, 0);
                imm.HideSoftInputFromWindow(pRoot.WindowToken, 0);
            }
        }
        public static void hideSoftKeyboard(Android.Content.Context pContext, Android.Views.View view)
        {
            // Here the window token comes from the view argument, and only pContext is checked for
            // null.
            if (pContext != null)
            {
                Android.Views.InputMethods.InputMethodManager imm = (Android.Views.InputMethods.InputMethodManager)pContext.GetSystemService(Context.InputMethodService);
                imm.ToggleSoftInput(Android.Views.InputMethods.ShowFlags.Implicit, 0);
                imm.HideSoftInputFromWindow(view.WindowToken, 0);
            }

        }
        #endregion
    }
}
