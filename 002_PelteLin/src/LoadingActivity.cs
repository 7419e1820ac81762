using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using PelteLin.Common;
using PelteLin.Models;
using PelteLin.REST;

namespace PelteLin
{
    /// <summary>
    /// The launcher: reads the phone, finds who signs in (the user of a notification, else the
    /// saved user, else the user the server holds for this phone number), loads what MainActivity
    /// reads, then opens MainActivity with the notification's extras and finishes.
    /// </summary>
    [Activity(Label = "PelteLin", MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class LoadingActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            try
            {
                FuncSystem.getPhoneInfo(this);

                string notifyUserID = Intent.Extras?.GetString("notify_user_id") ?? string.Empty;
                string userID = notifyUserID;

                if (userID == string.Empty)
                    userID = FuncSystem.getPreferencesString(this, Const.eSaveKey.USER_ID.ToString());

                if (userID == null || userID == string.Empty)
                {
                    List<NodeUser> listUser = DMLUser.GetListUserFromPhone();
                    if (listUser != null && listUser.Count > 0)
                        userID = listUser[0].userID;
                }

                NodeUserAuth userAuth = null;
                if (userID != null && userID != string.Empty)
                    userAuth = DMLUser.GetListAuthStoreFromUserIDPhone(userID);

                // No user, or one the server has no record of: the Login screen.
                if (userAuth == null)
                {
                    StartActivity(new Intent(this, typeof(SubActivity.User.Login)));
                    Finish();
                    return;
                }

                BeanFactory.User.UserID = userID;
                BeanFactory.User.UserAuth = userAuth;
                BeanFactory.User.Setup = userAuth.Setup;
                // A notification for another user signs in without auto-login (MainActivity turned it off).
                if (notifyUserID == string.Empty)
                    BeanFactory.User.AutoLogin = true;
                BeanFactory.Current.nodeStore = new NodeStore() { store_id = BeanFactory.User.UserAuth.store_id };

                BeanFactory.Info.listCode = DMLInfo.CodeDictionary("", false);
                BeanFactory.Info.listCodeGroup = DMLInfo.CodeDictionaryGroup("", "", "", false);

                FuncSystem.setPreferences(this, Const.eSaveKey.USER_ID.ToString(), userID);

                Intent intent = new Intent(this, typeof(MainActivity));
                intent.PutExtra("notify_user_id", notifyUserID);
                intent.PutExtra("notify_group_id", Intent.Extras?.GetString("notify_group_id") ?? string.Empty);
                intent.PutExtra("notify_cctv_id", Intent.Extras?.GetString("notify_cctv_id") ?? string.Empty);
                StartActivity(intent);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }

            Finish();
        }
    }
}
