/*
 * Builds and configures Android views in code. The helpers take a widget by reference, set its
 * input type, gravity, hint, padding or layout parameters, and hand back the same instance. The
 * row builders place a fixed-width title and the caller's field in a new horizontal LinearLayout.
 * Six prompt methods each create their own views, wire the confirm button, the cancel button and
 * the dialog's CancelEvent to one TaskCompletionSource, show the dialog and then ask FuncSystem to
 * show the soft keyboard, so the caller awaits the task for the entered value or a sentinel. The
 * class holds no fields, and every dialog keeps its widgets in closures. All methods but
 * ConfirmButton catch exceptions, log them through FuncLog.LogWrite and do not rethrow.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using PelteLin.Common;
using PelteLin.Models;
using PelteLin;

namespace PelteLin.Common
{
    /// <summary>
    /// Static helpers only and no state, so calls are independent and can come in any order. All of
    /// them touch views, so they must run on the UI thread.
    /// </summary>
    internal class FuncWidgets
    {
        /// <summary>
        /// Password PhoneNumber 대용 EditText
        /// </summary>
        /// <param name="pEditText"></param>
        /// <returns></returns>
        public static EditText PasswordPhoneNumber(ref EditText pEditText)
        {
            // Turns the field into masked digit entry: ClassNumber with NumberVariationPassword
            // gives a numeric keyboard and hides the typed digits. The hint asks for the last four
            // digits, but no length filter is set here, so that length is not enforced. Unlike
            // InputNumber, focusing the field does not select its text. On an exception the same
            // instance is returned with whatever was set before the failure.
            try
            {
                pEditText.InputType = InputTypes.ClassNumber | InputTypes.NumberVariationPassword;
                pEditText.Gravity = GravityFlags.Center;
                pEditText.Hint = "전화번호 마지막 4자리";
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }

            return pEditText;
        }

        /// <summary>
        /// 숫자 입력 전용 EditText  
        /// </summary>
        /// <param name="pEditText"></param>
        /// <returns></returns>
        public static EditText InputNumber(ref EditText pEditText, String pHInt = "", int pMaxLength = 0)
        {
            // Plain digit entry with select-all on focus, so tapping into a field that already
            // holds a value and typing replaces that value instead of appending to it.
            try
            {
                pEditText.InputType = InputTypes.ClassNumber;
                pEditText.SetSelectAllOnFocus(true);
                // A positive pMaxLength installs a single length filter. SetFilters replaces the
                // whole filter array, so filters set earlier on the field are dropped. With 4, a
                // fifth digit is refused. With 0 or a negative value the existing filters stay as
                // they are.
                if (pMaxLength > 0)
                {
                    pEditText.SetFilters(new Android.Text.IInputFilter[] { new Android.Text.InputFilterLengthFilter(pMaxLength) });
                }
                pEditText.Gravity = GravityFlags.Center;
                // The hint defaults to an empty string, so a call without pHInt clears a hint set
                // earlier.
                pEditText.Hint = pHInt;
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }

            return pEditText;
        }

        /// <summary>
        /// 문자열 입력 전용 EditText  
        /// </summary>
        /// <param name="pEditText"></param>
        /// <returns></returns>
        public static EditText InputText(ref EditText pEditText, String pHInt = "")
        {
            // Same steps as InputNumber without a length limit, using a text keyboard. Assigning
            // InputType replaces all earlier input flags, so a password variation set before is
            // removed.
            try
            {
                pEditText.InputType = InputTypes.ClassText;
                pEditText.SetSelectAllOnFocus(true);
                pEditText.Gravity = GravityFlags.Center;
                pEditText.Hint = pHInt;
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }

            return pEditText;
        }

        /// <summary>
        /// Spinner 를 ListView  비슷하게 활용
        /// </summary>
        /// <param name="pSpinner"></param>
        /// <param name="pGrivity"></param>
        /// <param name="pHeight"></param>
        /// <param name="pLeftMargin"></param>
        /// <param name="pTopMargin"></param>
        /// <param name="pRightMargin"></param>
        /// <param name="pBottomMargin"></param>
        /// <returns></returns>
        public static Spinner SpinnerList(ref Spinner pSpinner, GravityFlags pGrivity = GravityFlags.Left, int pHeight = 300, int pLeftMargin = 0, int pTopMargin = 0, int pRightMargin = 0, int pBottomMargin = 0)
        {
            try
            {
                // Width always matches the parent and the height is a fixed pixel count, 300 by
                // default. Margins are in pixels too. For example, pHeight 400 with left and right
                // margins of 10 gives a full-width spinner 400 px high, inset 10 px on each side.
                var layoutParams = new LinearLayout.LayoutParams(
                ViewGroup.LayoutParams.MatchParent, pHeight);
                layoutParams.TopMargin = pTopMargin;
                layoutParams.BottomMargin = pBottomMargin;
                layoutParams.LeftMargin = pLeftMargin;
                layoutParams.RightMargin = pRightMargin;
                // SetGravity positions the selected item's view inside the spinner, not the
                // spinner within its parent.
                pSpinner.SetGravity(pGrivity);
                pSpinner.LayoutParameters = layoutParams;
                // Replaces whatever background the spinner had, including the platform default.
                pSpinner.SetBackgroundResource(Resource.Drawable.pink_border_background);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
            return pSpinner;
        }

        /// <summary>
        /// View Min Size
        /// </summary>
        /// <param name="pView"></param>
        /// <param name="pMinHeight"></param>
        /// <param name="pMinWidth"></param>
        /// <returns></returns>
        public static View ViewDesign(ref View pView, int pMinHeight = 50, int pMinWidth = 50)
        {
            // The view gets a fixed width and height in pixels, not a minimum, because both
            // LayoutParams dimensions are set exactly.
            try
            {
                // The constructor takes the width first, while the parameters list the height
                // first. ViewDesign(ref v, 80, 40) gives a view 40 px wide and 80 px high. Any
                // earlier layout parameters, margins included, are replaced.
                var layoutParams = new LinearLayout.LayoutParams(pMinWidth, pMinHeight);
                pView.LayoutParameters = layoutParams;
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }

            return pView;
        }

        /// <summary>
        /// 메시지 표시용 TextView
        /// </summary>
        /// <param name="pTextView"></param>
        /// <param name="pGrivity"></param>
        /// <param name="pHeight"></param>
        /// <param name="pLeftPadding"></param>
        /// <param name="pTopPadding"></param>
        /// <param name="pRightPadding"></param>
        /// <param name="pBottomPadding"></param>
        /// <returns></returns>
        public static TextView TextViewMessage(ref TextView pTextView, GravityFlags pGrivity = GravityFlags.Left, int pHeight = 0, int pLeftPadding = 0, int pTopPadding = 0, int pRightPadding = 0, int pBottomPadding = 0)
        {
            try
            {
                pTextView.SetPadding(pLeftPadding, pTopPadding, pRightPadding, pBottomPadding);
                // The foreground gravity and the text gravity get the same value, so the text and
                // any foreground drawable align the same way.
                pTextView.SetForegroundGravity(pGrivity);
                pTextView.Gravity = pGrivity;
                // Zero keeps the current height. Any other value, negative included, goes to
                // SetHeight, which fixes the view at exactly that many pixels. With pHeight 120
                // the message area is 120 px tall whatever the text length.
                if (pHeight != 0)
                {
                    pTextView.SetHeight(pHeight);
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }

            return pTextView;
        }

        /// <summary>
        /// 수직 방향 LinearLayout
        /// </summary>
        /// <param name="pLinearlayout"></param>
        /// <param name="pLeftPadding"></param>
        /// <param name="pTopPadding"></param>
        /// <param name="pRightPadding"></param>
        /// <param name="pBottomPadding"></param>
        /// <returns></returns>
        public static LinearLayout LinearLayoutVertical(ref LinearLayout pLinearlayout, int pLeftPadding = 0, int pTopPadding = 0, int pRightPadding = 0, int pBottomPadding = 0)
        {
            try
            {
                // Stacks children top to bottom and makes the layout fill its parent in both
                // directions. Any earlier layout parameters are replaced.
                pLinearlayout.Orientation = Android.Widget.Orientation.Vertical;
                var layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                // This is layout gravity within a parent LinearLayout, so it centres the layout
                // itself. It does not centre the children, which follow the layout's own Gravity.
                layoutParams.Gravity = GravityFlags.Center;

                pLinearlayout.LayoutParameters = layoutParams;
                // Padding is in pixels. The prompt methods call this with 120, 10, 120, 10 to
                // inset their content from the dialog's sides.
                pLinearlayout.SetPadding(pLeftPadding, pTopPadding, pRightPadding, pBottomPadding);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }

            return pLinearlayout;
        }

        /// <summary>
        /// 수평 방향 LinearLayout
        /// </summary>
        /// <param name="pLinearlayout"></param>
        /// <param name="pLeftPadding"></param>
        /// <param name="pTopPadding"></param>
        /// <param name="pRightPadding"></param>
        /// <param name="pBottomPadding"></param>
        /// <returns></returns>
        public static LinearLayout LinearLayoutHorizental(ref LinearLayout pLinearlayout, int pLeftPadding = 0, int pTopPadding = 0, int pRightPadding = 0, int pBottomPadding = 0)
        {
            try
            {
                // Mirrors LinearLayoutVertical for a left-to-right row, except that no layout
                // gravity is set, so the parent decides where the row sits.
                pLinearlayout.Orientation = Android.Widget.Orientation.Horizontal;
                var layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                pLinearlayout.SetPadding(pLeftPadding, pTopPadding, pRightPadding, pBottomPadding);
                pLinearlayout.LayoutParameters = layoutParams;
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }

            return pLinearlayout;
        }
        /// <summary>
        ///  Title Width 가 지정되어 있는 Title + Input Widgets
        /// </summary>
        /// <param name="context"></param>
        /// <param name="pTitle"></param>
        /// <param name="pEditText"></param>
        /// <param name="pHInt"></param>
        /// <param name="pHeight"></param>
        /// <param name="pLeftPadding"></param>
        /// <param name="pTopPadding"></param>
        /// <param name="pRightPadding"></param>
        /// <param name="pBottomPadding"></param>
        /// <returns></returns>
        public static LinearLayout TitleInputText(Context context, string pTitle, ref EditText pEditText, String pHInt = "", int pHeight = 150, int pLeftPadding = 0, int pTopPadding = 0, int pRightPadding = 0, int pBottomPadding = 0)
        {
            try
            {
                // Builds a new row with a title on the left and the caller's EditText on the
                // right. The EditText is changed in place, and the caller keeps its own reference
                // to read the typed text later.
                LinearLayout linearLayout = new LinearLayout(context);
                linearLayout.Orientation = Android.Widget.Orientation.Horizontal;
                var layoutParams = new LinearLayout.LayoutParams(
                                                         ViewGroup.LayoutParams.MatchParent,
                                                         ViewGroup.LayoutParams.MatchParent);
                // The row spans the full width, but its height is overwritten with pHeight, 150 px
                // by default, so MatchParent applies only to the width.
                layoutParams.Height = pHeight;
                linearLayout.SetPadding(pLeftPadding, pTopPadding, pRightPadding, pBottomPadding);
                linearLayout.LayoutParameters = layoutParams;

                TextView titleView = new TextView(context);
                // The same padding goes on the row and on the title, so the title text is inset
                // twice. With pLeftPadding 20 it starts 40 px from the row's left edge, and with
                // pTopPadding 10 it sits 20 px below the top.
                titleView.SetPadding(pLeftPadding, pTopPadding, pRightPadding, pBottomPadding);
                titleView.SetForegroundGravity(GravityFlags.Left);
                // This fixed 300 px width is also used by TitleSpinner, so titles in stacked rows
                // of either kind line up. Longer titles wrap within it.
                titleView.SetWidth(300);
                titleView.Text = pTitle;
                titleView.Gravity = GravityFlags.Left;

                linearLayout.AddView(titleView);
                // AddView throws if the EditText already has a parent. The exception is then
                // logged and an empty layout is returned, and the field keeps its previous
                // settings, because configuration only happens after this call.
                linearLayout.AddView(pEditText);
                

                // These settings override any input type, gravity or hint the caller gave the
                // field before, for example through InputNumber.
                pEditText.InputType = InputTypes.ClassText;
                pEditText.SetSelectAllOnFocus(true);
                pEditText.Gravity = GravityFlags.Center;
                // Full width and height inside the row, so the field stretches beside the title
                // and fills the row's height.
                var editTextParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                pEditText.LayoutParameters = editTextParams;

                pEditText.Hint = pHInt;

                return linearLayout;
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }

            // Reached only on failure. Returning a fresh empty LinearLayout means callers never
            // get null, but the result holds neither the title nor the field.
            return new LinearLayout(context);
        }

        /// <summary>
        ///  Title Width 가 지정되어 있는 Title + Spinner
        /// </summary>
        /// <param name="context"></param>
        /// <param name="pTitle"></param>
        /// <param name="pSpinner"></param>
        /// <param name="pHeight"></param>
        /// <param name="pLeftPadding"></param>
        /// <param name="pTopPadding"></param>
        /// <param name="pRightPadding"></param>
        /// <param name="pBottomPadding"></param>
        /// <returns></returns>
        public static LinearLayout TitleSpinner(Context context, string pTitle, ref Spinner pSpinner, int pHeight = 150, int pLeftPadding = 0, int pTopPadding = 0, int pRightPadding = 0, int pBottomPadding = 0)
        {
            try
            {
                // Same row as TitleInputText with a spinner in place of the text field. The
                // spinner's adapter, gravity and background are left as the caller set them.
                LinearLayout linearLayout = new LinearLayout(context);
                linearLayout.Orientation = Android.Widget.Orientation.Horizontal;
                var layoutParams = new LinearLayout.LayoutParams(
                                                         ViewGroup.LayoutParams.MatchParent,
                                                         ViewGroup.LayoutParams.MatchParent);
                layoutParams.Height = pHeight;
                linearLayout.SetPadding(pLeftPadding, pTopPadding, pRightPadding, pBottomPadding);
                linearLayout.LayoutParameters = layoutParams;

                TextView titleView = new TextView(context);
                titleView.SetPadding(pLeftPadding, pTopPadding, pRightPadding, pBottomPadding);
                titleView.SetForegroundGravity(GravityFlags.Left);
                titleView.SetWidth(300);
                titleView.Text = pTitle;
                titleView.Gravity = GravityFlags.Left;

                linearLayout.AddView(titleView);
                linearLayout.AddView(pSpinner);
                var spinnerParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                // The layout parameters are replaced after the spinner is added, so a height or
                // margins set earlier through SpinnerList do not carry into this row.
                pSpinner.LayoutParameters = spinnerParams;
                return linearLayout;
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }

            return new LinearLayout(context);
        }

        /// <summary>
        /// 숫자를 입력 하는 Alert
        /// </summary>
        /// <param name="pContext"></param>
        /// <param name="pTitle"></param>
        /// <param name="pMessage"></param>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        /// <returns></returns>
        public static Task<int> AlertNumberAsync(Context pContext, string pTitle, string pMessage, int minValue, int maxValue, int value)
        {
            // Declared outside the builder block so both button handlers capture the same EditText
            // and read its text when clicked, not when the dialog is built.
            EditText edtManualInput;

            // The task completes with the typed number on confirm, and with int.MinValue on
            // cancel, back or a tap outside: below every range the callers accept, so they send
            // nothing.
            var tcs = new TaskCompletionSource<int>();
            try
            {
                // The builder is only needed until Show. It is disposed at the end of this block,
                // while the displayed dialog stays on screen.
                using (AlertDialog.Builder builder = new AlertDialog.Builder(pContext))
                {

                    edtManualInput = new EditText(pContext);
                    // A signed number field, as the ranges go below zero; the value is still
                    // parsed as an integer on confirm, so a typed fraction depends on how ToInt
                    // handles it.
                    edtManualInput.InputType = InputTypes.ClassNumber | InputTypes.NumberFlagDecimal | InputTypes.NumberFlagSigned;
                    edtManualInput.Gravity = GravityFlags.Center;
                    // The hint shows the range, for example "0~100" for 0 and 100. It is visible
                    // only while the field is empty. The range is not checked on confirm, so the
                    // caller must validate the returned number.
                    edtManualInput.Hint = $"{minValue}~{maxValue}";
                    edtManualInput.Text = value.ToString();
                    edtManualInput.SetSingleLine();
                    // The preset value is selected, so the first keystroke replaces it. With value
                    // 5 the field opens showing 5 highlighted.
                    edtManualInput.SelectAll();

                    builder.SetView(edtManualInput);
                    builder.SetTitle(pTitle);
                    builder.SetMessage(pMessage);

                    // Every handler uses TrySetResult because only the first outcome counts. A
                    // later call returns false instead of throwing once the task is complete.
                    builder.SetPositiveButton("확인", (sender, args) =>
                    {
                        string text = edtManualInput.Text;
                        tcs.TrySetResult(text.ToInt());
                        FuncSystem.hideSoftKeyboard(pContext, edtManualInput);
                    });
                    builder.SetNegativeButton("취소", (sender, args) =>
                    {
                        tcs.TrySetResult(int.MinValue);
                        FuncSystem.hideSoftKeyboard(pContext, edtManualInput);
                    });

                    builder.Create();
                    // Show builds a dialog and displays it, and the cancel handler is attached to
                    // the dialog it returns, the one on screen. A back press or a tap outside
                    // raises CancelEvent. The two buttons dismiss the dialog without raising it.
                    builder.Show().CancelEvent += (sender, args) => tcs.TrySetResult(int.MinValue);
                    // Requested after Show, once the field belongs to a window that is on screen.
                    FuncSystem.showSoftKeyboard(pContext, edtManualInput);
                }                
            }
            catch (Exception e)
            {
                FuncLog.LogWrite(e);
            }
            return tcs.Task;
        }

        /// <summary>
        /// 숫자를 입력 하는 Alert 의 2 개 숫자 입력시 사용
        /// </summary>
        /// <param name="pContext"></param>
        /// <param name="pTitle"></param>
        /// <param name="pMessage"></param>
        /// <param name="pTitleInput"></param>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        /// <param name="pTitleInput2"></param>
        /// <param name="minValue2"></param>
        /// <param name="maxValue2"></param>
        /// <returns></returns>
        public static Task<int[]> AlertNumberAsync_Value2(Context pContext, String pTitle, string pMessage, String pTitleInput, int minValue, int maxValue, int value, String pTitleInput2, int minValue2, int maxValue2, int value2)
        {
            // The confirm handler captures both fields and reads them at click time. The layout is
            // captured too, because the keyboard calls are given the container, not a field.
            EditText edtManualInput;
            EditText edtManualInput2;
            LinearLayout linearLayout;

            // Same rule as the single value dialog: on confirm both values in input order, index 0
            // for the first field and index 1 for the second; on cancel int.MinValue for both.
            var tcs = new TaskCompletionSource<int[]>();
            try
            {
                using (AlertDialog.Builder builder = new AlertDialog.Builder(pContext))
                {
                    linearLayout = new LinearLayout(pContext);

                    var layoutParams = new ViewGroup.LayoutParams(
                                                            ViewGroup.LayoutParams.MatchParent,
                                                            ViewGroup.LayoutParams.MatchParent);

                    layoutParams.Height = 100;
                    // Reuses the vertical helper, so the container fills the dialog's view area
                    // with 120 px of padding at the sides and 10 px at the top and bottom.
                    FuncWidgets.LinearLayoutVertical(ref linearLayout, 120, 10, 120, 10);

                    TextView titleView = new TextView(pContext);
                    TextView titleView2 = new TextView(pContext);

                    titleView.Text = pTitleInput;
                    titleView2.Text = pTitleInput2;


                    edtManualInput = new EditText(pContext);
                    edtManualInput2 = new EditText(pContext);
                    

                    edtManualInput.InputType = InputTypes.ClassNumber | InputTypes.NumberFlagDecimal | InputTypes.NumberFlagSigned;
                    edtManualInput2.InputType = InputTypes.ClassNumber | InputTypes.NumberFlagDecimal | InputTypes.NumberFlagSigned;

                    edtManualInput.Gravity = GravityFlags.Center;
                    // Each field shows its own range hint. A first range of 1 to 60 shows "1~60"
                    // and a second of 0 to 10 shows "0~10".
                    edtManualInput.Hint = $"{minValue}~{maxValue}";
                    edtManualInput.Text = value.ToString();
                    edtManualInput.SetSingleLine();
                    edtManualInput.SelectAll();

                    edtManualInput2.Gravity = GravityFlags.Center;
                    edtManualInput2.Hint = $"{minValue2}~{maxValue2}";
                    edtManualInput2.Text = value2.ToString();
                    edtManualInput2.SetSingleLine();
                    edtManualInput2.SelectAll();

                    // Views are added in reading order: first title, first field, second title,
                    // second field. This is also the order of the result array.
                    linearLayout.AddView(titleView);
                    linearLayout.AddView(edtManualInput);
                    linearLayout.AddView(titleView2);
                    linearLayout.AddView(edtManualInput2);
                    builder.SetView(linearLayout);
                    builder.SetTitle(pTitle);
                    builder.SetMessage(pMessage);

                    builder.SetPositiveButton("확인", (sender, args) =>
                    {
                        string firstText = edtManualInput.Text;
                        string secondText = edtManualInput2.Text;

                        // Each text is converted on its own at click time, and neither is checked
                        // against its range.
                        tcs.TrySetResult(new int[] { firstText.ToInt(), secondText.ToInt() });

                        FuncSystem.hideSoftKeyboard(pContext, linearLayout);
                    });
                    builder.SetNegativeButton("취소", (sender, args) =>
                    {
                        tcs.TrySetResult(new int[] { int.MinValue, int.MinValue });
                        FuncSystem.hideSoftKeyboard(pContext, linearLayout);
                    });

                    builder.Create();
                    // A back press or a tap outside yields a two-element array, the same shape as
                    // on confirm, so callers can index it without checking the length.
                    builder.Show().CancelEvent += (sender, args) => tcs.TrySetResult(new int[] { int.MinValue, int.MinValue });
                    FuncSystem.showSoftKeyboard(pContext, linearLayout);
                }               
            }
            catch (Exception e)
            {
                FuncLog.LogWrite(e);
            }
            return tcs.Task;
        }

        /// <summary>
        /// Double 을 입력 하는 Alert
        /// </summary>
        /// <param name="pContext"></param>
        /// <param name="pTitle"></param>
        /// <param name="pMessage"></param>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        /// <returns></returns>
        public static Task<double> AlertDoubleAsync(Context pContext, string pTitle, string pMessage, double minValue, double maxValue, double value)
        {
            // Follows AlertNumberAsync step for step, with doubles in place of integers.
            EditText edtManualInput;

            // Like the integer version: the typed number on confirm, double.MinValue on cancel.
            var tcs = new TaskCompletionSource<double>();
            try
            {
                using (AlertDialog.Builder builder = new AlertDialog.Builder(pContext))
                {

                    edtManualInput = new EditText(pContext);
                    edtManualInput.InputType = InputTypes.ClassNumber | InputTypes.NumberFlagDecimal | InputTypes.NumberFlagSigned;
                    edtManualInput.Gravity = GravityFlags.Center;
                    // Interpolating doubles uses the current culture, so in a locale with a
                    // decimal comma a range of 0.5 to 2.5 shows as "0,5~2,5". The preset text from
                    // value.ToString() follows the same culture.
                    edtManualInput.Hint = $"{minValue}~{maxValue}";
                    edtManualInput.Text = value.ToString();
                    edtManualInput.SetSingleLine();
                    edtManualInput.SelectAll();

                    builder.SetView(edtManualInput);
                    builder.SetTitle(pTitle);
                    builder.SetMessage(pMessage);

                    builder.SetPositiveButton("확인", (sender, args) =>
                    {
                        string text = edtManualInput.Text;
                        tcs.TrySetResult(text.ToDouble());
                        FuncSystem.hideSoftKeyboard(pContext, edtManualInput);
                    });
                    builder.SetNegativeButton("취소", (sender, args) =>
                    {
                        tcs.TrySetResult(double.MinValue);
                        FuncSystem.hideSoftKeyboard(pContext, edtManualInput);
                    });

                    builder.Create();
                    builder.Show().CancelEvent += (sender, args) => tcs.TrySetResult(double.MinValue);
                    FuncSystem.showSoftKeyboard(pContext, edtManualInput);
                }
            }
            catch (Exception e)
            {
                FuncLog.LogWrite(e);
            }
            return tcs.Task;
        }

        /// <summary>
        /// Double 2 개를 입력 하는 Alert 의 2 개 숫자 입력시 사용
        /// </summary>
        /// <param name="pContext"></param>
        /// <param name="pTitle"></param>
        /// <param name="pMessage"></param>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        /// <param name="value"></param>
        /// <param name="value2"></param>
        /// <returns></returns>
        public static Task<double[]> AlertDoubleAsync_Value2(Context pContext, String pTitle, string pMessage, double minValue, double maxValue, double value, double value2)
        {
            EditText edtManualInput;
            EditText edtManualInput2;
            LinearLayout linearLayout;

            // On confirm the task gets a two-element array in field order, first field then
            // second. On the cancel button, a back press or a tap outside both slots hold
            // double.MinValue.
            var tcs = new TaskCompletionSource<double[]>();
            try
            {
                using (AlertDialog.Builder builder = new AlertDialog.Builder(pContext))
                {
                    linearLayout = new LinearLayout(pContext);

                    var layoutParams = new ViewGroup.LayoutParams(
                                                            ViewGroup.LayoutParams.MatchParent,
                                                            ViewGroup.LayoutParams.MatchParent);

                    layoutParams.Height = 100;
                    FuncWidgets.LinearLayoutVertical(ref linearLayout, 120, 10, 120, 10);

                    edtManualInput = new EditText(pContext);
                    edtManualInput2 = new EditText(pContext);
                    edtManualInput.InputType = InputTypes.ClassNumber | InputTypes.NumberFlagDecimal | InputTypes.NumberFlagSigned;
                    edtManualInput2.InputType = InputTypes.ClassNumber | InputTypes.NumberFlagDecimal | InputTypes.NumberFlagSigned;
                   

                    edtManualInput.Gravity = GravityFlags.Center;
                    edtManualInput.Hint = $"{minValue}~{maxValue}";
                    edtManualInput.Text = value.ToString();
                    edtManualInput.SetSingleLine();
                    edtManualInput.SelectAll();

                    edtManualInput2.Gravity = GravityFlags.Center;
                    // Both fields share one range, so both hints read the same, for example
                    // "0~100". Only the preset values differ.
                    edtManualInput2.Hint = $"{minValue}~{maxValue}";
                    edtManualInput2.Text = value2.ToString();
                    edtManualInput2.SetSingleLine();
                    edtManualInput2.SelectAll();

                    // Unlike AlertNumberAsync_Value2 there are no title views, so the two fields
                    // are told apart only by their position and preset values.
                    linearLayout.AddView(edtManualInput);
                    linearLayout.AddView(edtManualInput2);
                    builder.SetView(linearLayout);
                    builder.SetTitle(pTitle);
                    builder.SetMessage(pMessage);

                    builder.SetPositiveButton("확인", (sender, args) =>
                    {
                        string firstText = edtManualInput.Text;
                        string secondText = edtManualInput2.Text;

                        tcs.TrySetResult(new double[] { firstText.ToDouble(), secondText.ToDouble() });
                        FuncSystem.hideSoftKeyboard(pContext, linearLayout);
                    });
                    builder.SetNegativeButton("취소", (sender, args) =>
                    {
                        tcs.TrySetResult(new double[] { double.MinValue, double.MinValue });
                        FuncSystem.hideSoftKeyboard(pContext, linearLayout);
                    });

                    builder.Create();
                    builder.Show().CancelEvent += (sender, args) => tcs.TrySetResult(new double[] { double.MinValue, double.MinValue });
                    FuncSystem.showSoftKeyboard(pContext, linearLayout);
                }
            }
            catch (Exception e)
            {
                FuncLog.LogWrite(e);
            }
            return tcs.Task;
        }

        /// <summary>
        /// Double 2 개를 입력 하는 Alert 의 2 개  ex
        /// </summary>
        /// <param name="pContext"></param>
        /// <param name="pTitle"></param>
        /// <param name="pMessage"></param>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        /// <param name="value"></param>
        /// <param name="value2"></param>
        /// <returns></returns>
        public static Task<double[]> AlertDoubleAsync_Value2_ex(Context pContext, String pTitle, string pMessage,String pTitleInput,String pTitleInput2, double minValue, double maxValue, double value,double value2)
        {
            EditText edtManualInput;
            EditText edtManualInput2;
            LinearLayout linearLayout;

            // Combines the labelled layout of AlertNumberAsync_Value2 with the doubles and the
            // shared range of AlertDoubleAsync_Value2. The result array follows the order in which
            // the fields appear.
            var tcs = new TaskCompletionSource<double[]>();
            try
            {
                using (AlertDialog.Builder builder = new AlertDialog.Builder(pContext))
                {
                    linearLayout = new LinearLayout(pContext);

                    var layoutParams = new ViewGroup.LayoutParams(
                                                            ViewGroup.LayoutParams.MatchParent,
                                                            ViewGroup.LayoutParams.MatchParent);

                    layoutParams.Height = 100;
                    FuncWidgets.LinearLayoutVertical(ref linearLayout, 120, 10, 120, 10);

                    TextView titleView = new TextView(pContext);
                    TextView titleView2 = new TextView(pContext);

                    titleView.Text= pTitleInput;
                    titleView2.Text = pTitleInput2;


                    edtManualInput = new EditText(pContext);
                    edtManualInput2 = new EditText(pContext);
                    edtManualInput.InputType = InputTypes.ClassNumber | InputTypes.NumberFlagDecimal | InputTypes.NumberFlagSigned;
                    edtManualInput2.InputType = InputTypes.ClassNumber | InputTypes.NumberFlagDecimal | InputTypes.NumberFlagSigned;


                    edtManualInput.Gravity = GravityFlags.Center;
                    edtManualInput.Hint = $"{minValue}~{maxValue}";
                    edtManualInput.Text = value.ToString();
                    edtManualInput.SetSingleLine();
                    edtManualInput.SelectAll();

                    edtManualInput2.Gravity = GravityFlags.Center;
                    // The second field shows the same range hint as the first, since only one pair
                    // of limits is passed in.
                    edtManualInput2.Hint = $"{minValue}~{maxValue}";
                    edtManualInput2.Text = value2.ToString();
                    edtManualInput2.SetSingleLine();
                    edtManualInput2.SelectAll();

                    // Each title sits directly above its own field. The confirm handler returns
                    // the upper field's value at index 0.
                    linearLayout.AddView(titleView);
                    linearLayout.AddView(edtManualInput);
                    linearLayout.AddView(titleView2);
                    linearLayout.AddView(edtManualInput2);
                    builder.SetView(linearLayout);
                    builder.SetTitle(pTitle);
                    builder.SetMessage(pMessage);

                    builder.SetPositiveButton("확인", (sender, args) =>
                    {
                        string firstText = edtManualInput.Text;
                        string secondText = edtManualInput2.Text;

                        tcs.TrySetResult(new double[] { firstText.ToDouble(), secondText.ToDouble() });
                        FuncSystem.hideSoftKeyboard(pContext, linearLayout);
                    });
                    builder.SetNegativeButton("취소", (sender, args) =>
                    {
                        tcs.TrySetResult(new double[] { double.MinValue, double.MinValue });
                        FuncSystem.hideSoftKeyboard(pContext, linearLayout);
                    });

                    builder.Create();
                    builder.Show().CancelEvent += (sender, args) => tcs.TrySetResult(new double[] { double.MinValue, double.MinValue });
                    FuncSystem.showSoftKeyboard(pContext, linearLayout);
                }
            }
            catch (Exception e)
            {
                FuncLog.LogWrite(e);
            }
            return tcs.Task;
        }

        /// <summary>
        /// String 을 입력 하는 Alert
        /// </summary>
        /// <param name="pContext"></param>
        /// <param name="pTitle"></param>
        /// <param name="pHint"></param>
        /// <param name="pMessage"></param>
        /// <param name="pText"></param>
        /// <returns></returns>
        public static Task<string> AlertStringAsync(Context pContext, string pTitle, string pHint, string pMessage, string pText, InputTypes inputTypes)
        {
            EditText edtManualInput;

            // On confirm the raw text is returned without trimming or checks; a cancel gives an
            // empty string, as FuncLog.AlertStringAsync does, and so does an empty field.
            var tcs = new TaskCompletionSource<string>();
            try
            {
                using (AlertDialog.Builder builder = new AlertDialog.Builder(pContext))
                {

                    edtManualInput = new EditText(pContext);
                    // The caller's input type is applied as is. For example, InputTypes.ClassText
                    // | InputTypes.TextVariationPassword masks the entry.
                    edtManualInput.InputType = inputTypes;
                    edtManualInput.Gravity = GravityFlags.Center;
                    edtManualInput.Hint = pHint;
                    // The field opens with pText selected, so typing replaces it. An empty pText
                    // leaves a blank field showing only the hint.
                    edtManualInput.Text = pText;
                    edtManualInput.SetSingleLine();
                    edtManualInput.SelectAll();

                    builder.SetView(edtManualInput);
                    builder.SetTitle(pTitle);
                    builder.SetMessage(pMessage);

                    builder.SetPositiveButton("확인", (sender, args) =>
                    {
                        string text = edtManualInput.Text;
                        tcs.TrySetResult(text);
                        FuncSystem.hideSoftKeyboard(pContext, edtManualInput);
                    });
                    builder.SetNegativeButton("취소", (sender, args) =>
                    {
                        tcs.TrySetResult(string.Empty);
                        FuncSystem.hideSoftKeyboard(pContext, edtManualInput);
                    });

                    builder.Create();
                    // A back press or a tap outside gives the same empty string as the cancel
                    // button, so a caller cannot tell these two apart.
                    builder.Show().CancelEvent += (sender, args) => tcs.TrySetResult(string.Empty);
                    FuncSystem.showSoftKeyboard(pContext, edtManualInput);
                }
            }
            catch (Exception e)
            {
                FuncLog.LogWrite(e);
            }
            return tcs.Task;
        }

        /// <summary>
        /// The result type is a reference type, so null stands for cancel here instead of a minimum
        /// value.
        /// </summary>
        public static Task<NodeCode> AlertListNodeCodeAsync(Context pContext, string pTitle, string pMessage, List<NodeCode> lstNode, string value)
        {
            // Shows a spinner filled with the given codes; the task completes with the selected
            // item on confirm and with null on cancel.
            var tcs = new TaskCompletionSource<NodeCode>();
            try
            {
                using (AlertDialog.Builder builder = new AlertDialog.Builder(pContext))
                {
                    LinearLayout linearLayout;
                    Spinner spinner;

                    linearLayout = new LinearLayout(pContext);
                    spinner = new Spinner(pContext);
                    // Plain ViewGroup.LayoutParams with a height of 100 px, assigned before the
                    // spinner goes into the vertical container.
                    var layoutParams = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent,ViewGroup.LayoutParams.MatchParent);

                    layoutParams.Height = 100; 
                    spinner.LayoutParameters = layoutParams;
                    // 20 px of horizontal padding keeps the item text inset from the left and
                    // right edges of the border background.
                    spinner.SetPadding(20,0,20,0);

                    spinner.SetBackgroundResource(Resource.Drawable.pink_border_background);
                    
                    FuncWidgets.LinearLayoutVertical(ref linearLayout, 120, 10, 120, 10);

                    linearLayout.AddView(spinner);
                    // The adapter is filled after the spinner is in the layout. lstNode and value
                    // are passed through to FuncControl.SpinnerCodeValue, with the items aligned
                    // left.
                    FuncControl.SpinnerCodeValue(lstNode, ref spinner, pContext, value, Const.eAlignH.Left);

                    builder.SetView(linearLayout);
                    builder.SetTitle(pTitle);
                    builder.SetMessage(pMessage);

                    
                    builder.SetPositiveButton("확인", (sender, args) =>
                    {
                        // The selection is read at click time. The cast relies on the adapter
                        // built by SpinnerCodeValue holding NodeCode items. An empty list leaves
                        // no selected item, so confirm then yields null, the same as a cancel.
                        FuncSystem.hideSoftKeyboard(pContext, linearLayout);
                        NodeCode node = (NodeCode)spinner.SelectedItem;
                        tcs.TrySetResult(node);
                    });
                    builder.SetNegativeButton("취소", (sender, args) =>
                    {
                        tcs.TrySetResult(null);
                        FuncSystem.hideSoftKeyboard(pContext, linearLayout);
                    });

                    builder.Create();
                    builder.Show().CancelEvent += (sender, args) => tcs.TrySetResult(null);
                    FuncSystem.showSoftKeyboard(pContext, linearLayout);
                }
            }
            catch (Exception e)
            {
                FuncLog.LogWrite(e);
            }
            return tcs.Task;
        }

        /// <summary>
        /// 등록 Button 
        /// </summary>
        /// <param name="pButton"></param>
        /// <returns></returns>
        public static Button ConfirmButton(ref Button pButton)
        {
            // There is no try block here, and the existing LayoutParameters object is changed in
            // place, so the button must already have layout parameters, for example from being
            // added to a parent. Otherwise the exception reaches the caller. The size becomes 50
            // by 20 px.
            pButton.LayoutParameters.Width = 50;
            pButton.LayoutParameters.Height = 20;
            // Gravity places the label at the right edge inside the button. It does not move the
            // button.
            pButton.Gravity = GravityFlags.Right;

            // The label is always this fixed text, and any earlier text is replaced.
            pButton.SetText("등록", TextView.BufferType.Normal);
            return pButton;
        }
    }
}
