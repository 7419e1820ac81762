/*
 * Static helpers that write to Android's log under one tag and show toasts, dialogs and a progress
 * dialog. The async dialogs return a Task that completes when the user presses a button, so
 * callers can await the answer. Each UI helper catches its own exceptions and logs them instead of
 * throwing. The progress dialog is a single shared static instance: AlertProgress replaces any
 * open one, and AlertProgressEnd closes it.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Widget;

namespace PelteLin.Common
{
    /// <summary>
    /// 오류 기록, 알림창, 토스트, 진행 표시
    /// </summary>
    public static class FuncLog
    {
        private const string TAG = "PelteLin";
        /// <summary>
        /// The one progress dialog on screen, or null; AlertProgress and AlertProgressEnd share it.
        /// </summary>
        private static ProgressDialog mProgress;

        #region "로그"
        /// <summary>
        /// Extension method, so callers can write ex.LogWrite(). It writes the exception's full
        /// text, stack trace included, at error level.
        /// </summary>
        public static void LogWrite(this Exception ex, Context c = null)
        {
            Android.Util.Log.Error(TAG, ex?.ToString());
        }

        /// <summary>
        /// Plain messages go at info level, not error level.
        /// </summary>
        public static void LogWrite(string pMessage, Context c = null)
        {
            Android.Util.Log.Info(TAG, pMessage);
        }
        #endregion

        #region "토스트"
        public static void ToastShort(Context c, string pMessage)
        {
            // A failure to build or show the toast is logged and not passed to the caller.
            try
            {
                Toast.MakeText(c, pMessage, ToastLength.Short).Show();
            }
            catch (Exception ex)
            {
                LogWrite(ex);
            }
        }

        public static void ToastLong(Context c, string pMessage)
        {
            try
            {
                Toast.MakeText(c, pMessage, ToastLength.Long).Show();
            }
            catch (Exception ex)
            {
                LogWrite(ex);
            }
        }
        #endregion

        #region "알림창"
        public static void Alert(Context c, string pMessage)
        {
            try
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(c);
                alert.SetTitle("알림");
                alert.SetMessage(pMessage);
                // The button only closes the dialog; nothing waits on it.
                alert.SetPositiveButton("확인", (s, e) => { });
                alert.Show();
            }
            catch (Exception ex)
            {
                LogWrite(ex);
            }
        }

        public static Task AlertAsync(Context c, string pTitle, string pMessage)
        {
            TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();
            try
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(c);
                alert.SetTitle(pTitle);
                alert.SetMessage(pMessage);
                // The dialog can't be cancelled, so the OK button is the only way to close it and
                // complete the task.
                alert.SetCancelable(false);
                alert.SetPositiveButton("확인", (s, e) => tcs.TrySetResult(true));
                alert.Show();
            }
            catch (Exception ex)
            {
                LogWrite(ex);
                // Completing the task on failure keeps an awaiting caller from waiting forever.
                tcs.TrySetResult(false);
            }
            return tcs.Task;
        }

        public static Task<bool> AlertSelectAsync(Context c, string pTitle, string pMessage, string pOk, string pCancel)
        {
            TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();
            try
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(c);
                alert.SetTitle(pTitle);
                alert.SetMessage(pMessage);
                alert.SetCancelable(false);
                alert.SetPositiveButton(pOk, (s, e) => tcs.TrySetResult(true));
                alert.SetNegativeButton(pCancel, (s, e) => tcs.TrySetResult(false));
                alert.Show();
            }
            catch (Exception ex)
            {
                LogWrite(ex);
                // A failure also gives false, the same answer as pressing the cancel button.
                tcs.TrySetResult(false);
            }
            return tcs.Task;
        }

        /// <summary>
        /// 글 입력창. 확인은 입력한 글, 취소는 "" 를 돌려준다.
        /// </summary>
        public static Task<string> AlertStringAsync(Context c, string pTitle, string pMessage, string pText, string pHint)
        {
            TaskCompletionSource<string> tcs = new TaskCompletionSource<string>();
            try
            {
                EditText edt = new EditText(c);
                edt.Text = pText;
                edt.Hint = pHint;

                AlertDialog.Builder alert = new AlertDialog.Builder(c);
                alert.SetTitle(pTitle);
                alert.SetMessage(pMessage);
                alert.SetView(edt);
                alert.SetCancelable(false);
                // The text is read when OK is pressed. An empty entry also gives "", the same as
                // cancel.
                alert.SetPositiveButton("확인", (s, e) => tcs.TrySetResult(edt.Text));
                alert.SetNegativeButton("취소", (s, e) => tcs.TrySetResult(string.Empty));
                alert.Show();
            }
            catch (Exception ex)
            {
                LogWrite(ex);
                tcs.TrySetResult(string.Empty);
            }
            return tcs.Task;
        }
        #endregion

        #region "진행 표시"
        public static void AlertProgress(Context c, string pMessage)
        {
            try
            {
                // Closes any dialog still open, so a second call doesn't leave the first one on
                // screen with no reference left to dismiss it.
                AlertProgressEnd(pMessage);
                mProgress = new ProgressDialog(c);
                mProgress.Indeterminate = true;
                mProgress.SetMessage(pMessage);
                mProgress.SetCancelable(false);
                mProgress.Show();
            }
            catch (Exception ex)
            {
                LogWrite(ex);
            }
        }

        public static void AlertProgressEnd(string pMessage)
        {
            try
            {
                if (mProgress != null)
                {
                    mProgress.Dismiss();
                    // Cleared so a later call does not dismiss the same dialog again.
                    mProgress = null;
                }
            }
            catch (Exception ex)
            {
                LogWrite(ex);
            }
        }
        #endregion
    }
}
