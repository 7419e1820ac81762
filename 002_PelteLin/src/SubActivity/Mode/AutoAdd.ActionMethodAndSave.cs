/*
 * Holds three event handlers of the auto-mode editing screen, all of which work on shared fields
 * of the activity. Picking an action method reshapes the one or two duration inputs for the
 * selected unit, and writes the chosen code into mNodeUnitAction. Picking a condition method
 * rebuilds the action unit list once after motor-manual mode, for any unit that is not a motor.
 * The right menu button runs permission and gateway checks, then calls setEventSetting before
 * building the summary text. For ADD or COPY it first enforces per-gateway count limits, then asks
 * for confirmation and sends the add or update on a background task. After a fixed pause it either
 * closes with an Ok result or reports the failure.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using PelteLin.Common;
using PelteLin.REST;
using PelteLin.Models;
using PelteLin.Simple;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static PelteLin.Common.Const;

namespace PelteLin.SubActivity.Mode
{
    public partial class AutoAdd : Activity, IOnLongClickListener, IOnClickListener
    {

        /// <summary>
        /// Runs whenever the action-method spinner changes. It first stores the picked code in
        /// mNodeUnitAction.nodePurposeNew. It then uses the unit type together with the picked key
        /// to decide which duration fields, unit labels, hints and default values are shown. The
        /// layout is driven by the unit type held in mNodeUnitAction rather than by the spinner, so
        /// that field must already describe the selected action unit when this fires.
        /// </summary>
        private void CboUnitActionHow_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Any exception in this handler, including a failed cast or enum parse, is logged in
            // the catch below and not rethrown. The UI keeps whatever partial changes were already
            // applied.
            try
            {
                // The spinner's adapter must hold NodeCode items. Any other item type makes this
                // cast throw, and the catch at the end of the method absorbs it.
                NodeCode nodeSpinner = (NodeCode)((Spinner)sender).SelectedItem;
                // The key and both code values are copied before any parsing. A key that later
                // fails to parse as an action enum is therefore still stored in nodePurposeNew.
                mNodeUnitAction.nodePurposeNew.Key = nodeSpinner.Key;
                mNodeUnitAction.nodePurposeNew.codeValue = nodeSpinner.codeValue;
                mNodeUnitAction.nodePurposeNew.codeValue2 = nodeSpinner.codeValue2;
                // The unit type comes from the previously chosen action unit, not from the spinner
                // that fired the event.
                Const.eUnitType eUnitType = mNodeUnitAction.eUnitType;

                // Relay-style units read the key as a relay action, and the listed motor units
                // read it as a motor action. WANGJO_RELAY8 and every other unit type ignore the
                // key when laying out the widgets.
                switch (eUnitType)
                {
                    // These five relay models share one layout table. Adding a relay model that
                    // needs duration fields means adding its case here as well.
                    case Const.eUnitType.RM_3C:
                    case Const.eUnitType.RM_4C:
                    case Const.eUnitType.RM_8C:
                    case Const.eUnitType.LSLV_G100:
                    case Const.eUnitType.RM_5C2:
                        // The picked NodeCode key is treated as the name of a relay action. The
                        // inner switch below maps each action to the duration inputs it needs.
                        Const.eUnitRelayAction action = ExternalMethod.ParseEnum<Const.eUnitRelayAction>(nodeSpinner.Key);
                        switch (action)
                        {
                            // These actions take no duration, so both inputs are emptied and the
                            // whole detail layout is hidden. The inner fields keep their own
                            // Visibility, but because their container is hidden they do not show.
                            case Const.eUnitRelayAction.OFF:
                            case Const.eUnitRelayAction.ON:
                            case Const.eUnitRelayAction.SETTING_ACTION:
                            case Const.eUnitRelayAction.DELAY_NORMAL:
                            case Const.eUnitRelayAction.DELAY_CHANGE:
                            case Const.eUnitRelayAction.DELAY_ONLY:
                            case Const.eUnitRelayAction.DELAY_CHANGE_ONLY:
                                // Emptying the text here means that a later switch to a timed
                                // action falls into the empty-text rule and gets the default "5"
                                // again, instead of a leftover value.
                                edtUnitActionHowKeep.Text = "";
                                edtUnitActionHowKeep2.Text = "";
                                layUnitActionDetail3.Visibility = ViewStates.Gone;
                                break;

                            // Button actions take a single duration in the first field only. The
                            // label "0.1초" goes with the plain BUTTON_ON/BUTTON_OFF pair, while
                            // the _SEC, _MIN and _10SEC pairs below differ only in the label text.
                            case Const.eUnitRelayAction.BUTTON_ON:
                            case Const.eUnitRelayAction.BUTTON_OFF:
                                txtUnitActionHow.Text = "0.1초";
                                // The hint only shows the intended range of 1-250. Nothing in this
                                // handler checks or clamps a typed value against it.
                                edtUnitActionHowKeep.Hint = "1-250";
                                // A default is applied only when the text is empty or parses to
                                // zero or less. For example "20" is kept when switching between
                                // timed actions, while "0" or "-3" becomes "5".
                                if (edtUnitActionHowKeep.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep.Text) <= 0)
                                {
                                    edtUnitActionHowKeep.Text = "5";
                                }
                                edtUnitActionHowKeep.Visibility = ViewStates.Visible;
                                txtUnitActionHow.Visibility = ViewStates.Visible;
                                // The second field is cleared as well as hidden. This stops a
                                // value left over from a two-duration action from staying in the
                                // form.
                                edtUnitActionHowKeep2.Text = "";
                                txtUnitActionHow2.Text = "";
                                edtUnitActionHowKeep2.Visibility = ViewStates.Gone;
                                txtUnitActionHow2.Visibility = ViewStates.Gone;
                                // The container is made visible last, after the field and label
                                // states are set, so only the first duration row appears.
                                layUnitActionDetail3.Visibility = ViewStates.Visible;
                                break;
                            // Same single-duration layout as above, with the label "초" for the
                            // _SEC pair.
                            case Const.eUnitRelayAction.BUTTON_ON_SEC:
                            case Const.eUnitRelayAction.BUTTON_OFF_SEC:
                                txtUnitActionHow.Text = "초";
                                edtUnitActionHowKeep.Hint = "1-250";
                                if (edtUnitActionHowKeep.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep.Text) <= 0)
                                {
                                    edtUnitActionHowKeep.Text = "5";
                                }
                                edtUnitActionHowKeep.Visibility = ViewStates.Visible;
                                txtUnitActionHow.Visibility = ViewStates.Visible;
                                edtUnitActionHowKeep2.Text = "";
                                txtUnitActionHow2.Text = "";
                                edtUnitActionHowKeep2.Visibility = ViewStates.Gone;
                                txtUnitActionHow2.Visibility = ViewStates.Gone;
                                layUnitActionDetail3.Visibility = ViewStates.Visible;
                                break;
                            // Same single-duration layout, with the label "분" for the _MIN pair.
                            case Const.eUnitRelayAction.BUTTON_ON_MIN:
                            case Const.eUnitRelayAction.BUTTON_OFF_MIN:
                                txtUnitActionHow.Text = "분";
                                edtUnitActionHowKeep.Hint = "1-250";
                                if (edtUnitActionHowKeep.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep.Text) <= 0)
                                {
                                    edtUnitActionHowKeep.Text = "5";
                                }
                                edtUnitActionHowKeep.Visibility = ViewStates.Visible;
                                txtUnitActionHow.Visibility = ViewStates.Visible;
                                edtUnitActionHowKeep2.Text = "";
                                txtUnitActionHow2.Text = "";
                                edtUnitActionHowKeep2.Visibility = ViewStates.Gone;
                                txtUnitActionHow2.Visibility = ViewStates.Gone;
                                layUnitActionDetail3.Visibility = ViewStates.Visible;
                                break;
                            // Same single-duration layout, with the label "10초" for the _10SEC
                            // pair.
                            case Const.eUnitRelayAction.BUTTON_ON_10SEC:
                            case Const.eUnitRelayAction.BUTTON_OFF_10SEC:
                                txtUnitActionHow.Text = "10초";
                                edtUnitActionHowKeep.Hint = "1-250";
                                if (edtUnitActionHowKeep.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep.Text) <= 0)
                                {
                                    edtUnitActionHowKeep.Text = "5";
                                }
                                edtUnitActionHowKeep.Visibility = ViewStates.Visible;
                                txtUnitActionHow.Visibility = ViewStates.Visible;
                                edtUnitActionHowKeep2.Text = "";
                                txtUnitActionHow2.Text = "";
                                edtUnitActionHowKeep2.Visibility = ViewStates.Gone;
                                txtUnitActionHow2.Visibility = ViewStates.Gone;
                                layUnitActionDetail3.Visibility = ViewStates.Visible;
                                break;
                            // The ACTION_KEEP family uses two durations, each with its own unit
                            // label. The name suffixes give the first unit and then the second.
                            // ACTION_KEEP_100MS uses "0.1초" for both, while for example
                            // ACTION_KEEP_100MS_SEC pairs "0.1초" with "초".
                            case Const.eUnitRelayAction.ACTION_KEEP_100MS:
                                txtUnitActionHow.Text = "0.1초";
                                txtUnitActionHow2.Text = "0.1초";
                                edtUnitActionHowKeep.Hint = "1-250";
                                if (edtUnitActionHowKeep.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep.Text) <= 0)
                                {
                                    edtUnitActionHowKeep.Text = "5";
                                }
                                // The second field follows the same default rule as the first,
                                // independently. An empty second field becomes "5" even if the
                                // first already holds a user value such as "12".
                                edtUnitActionHowKeep2.Hint = "1-250";
                                if (edtUnitActionHowKeep2.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep2.Text) <= 0)
                                {
                                    edtUnitActionHowKeep2.Text = "5";
                                }
                                // Both fields and both labels are made visible, together with the
                                // detail container. This reverses the hiding done by the
                                // single-duration and no-duration cases.
                                edtUnitActionHowKeep.Visibility = ViewStates.Visible;
                                txtUnitActionHow.Visibility = ViewStates.Visible;
                                edtUnitActionHowKeep2.Visibility = ViewStates.Visible;
                                txtUnitActionHow2.Visibility = ViewStates.Visible;
                                layUnitActionDetail3.Visibility = ViewStates.Visible;
                                break;
                            // First unit 0.1 s label, second unit "초". The defaults and visibility
                            // are the same as in every other two-duration case.
                            case Const.eUnitRelayAction.ACTION_KEEP_100MS_SEC:
                                txtUnitActionHow.Text = "0.1초";
                                txtUnitActionHow2.Text = "초";
                                edtUnitActionHowKeep.Hint = "1-250";
                                if (edtUnitActionHowKeep.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep.Text) <= 0)
                                {
                                    edtUnitActionHowKeep.Text = "5";
                                }
                                edtUnitActionHowKeep2.Hint = "1-250";
                                if (edtUnitActionHowKeep2.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep2.Text) <= 0)
                                {
                                    edtUnitActionHowKeep2.Text = "5";
                                }
                                edtUnitActionHowKeep.Visibility = ViewStates.Visible;
                                txtUnitActionHow.Visibility = ViewStates.Visible;
                                edtUnitActionHowKeep2.Visibility = ViewStates.Visible;
                                txtUnitActionHow2.Visibility = ViewStates.Visible;
                                layUnitActionDetail3.Visibility = ViewStates.Visible;
                                break;
                            // First unit "0.1초", second unit "분", following the suffix order of
                            // the enum name.
                            case Const.eUnitRelayAction.ACTION_KEEP_100MS_MIN:
                                txtUnitActionHow.Text = "0.1초";
                                txtUnitActionHow2.Text = "분";
                                edtUnitActionHowKeep.Hint = "1-250";
                                if (edtUnitActionHowKeep.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep.Text) <= 0)
                                {
                                    edtUnitActionHowKeep.Text = "5";
                                }
                                edtUnitActionHowKeep2.Hint = "1-250";
                                if (edtUnitActionHowKeep2.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep2.Text) <= 0)
                                {
                                    edtUnitActionHowKeep2.Text = "5";
                                }
                                edtUnitActionHowKeep.Visibility = ViewStates.Visible;
                                txtUnitActionHow.Visibility = ViewStates.Visible;
                                edtUnitActionHowKeep2.Visibility = ViewStates.Visible;
                                txtUnitActionHow2.Visibility = ViewStates.Visible;
                                layUnitActionDetail3.Visibility = ViewStates.Visible;
                                break;
                            // First unit "0.1초", second unit "10초".
                            case Const.eUnitRelayAction.ACTION_KEEP_100MS_10SEC:
                                txtUnitActionHow.Text = "0.1초";
                                txtUnitActionHow2.Text = "10초";
                                edtUnitActionHowKeep.Hint = "1-250";
                                if (edtUnitActionHowKeep.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep.Text) <= 0)
                                {
                                    edtUnitActionHowKeep.Text = "5";
                                }
                                edtUnitActionHowKeep2.Hint = "1-250";
                                if (edtUnitActionHowKeep2.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep2.Text) <= 0)
                                {
                                    edtUnitActionHowKeep2.Text = "5";
                                }
                                edtUnitActionHowKeep.Visibility = ViewStates.Visible;
                                txtUnitActionHow.Visibility = ViewStates.Visible;
                                edtUnitActionHowKeep2.Visibility = ViewStates.Visible;
                                txtUnitActionHow2.Visibility = ViewStates.Visible;
                                layUnitActionDetail3.Visibility = ViewStates.Visible;
                                break;
                            // The plain ACTION_KEEP, with no suffix, labels both durations "초".
                            case Const.eUnitRelayAction.ACTION_KEEP:
                                txtUnitActionHow.Text = "초";
                                txtUnitActionHow2.Text = "초";
                                edtUnitActionHowKeep.Hint = "1-250";
                                if (edtUnitActionHowKeep.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep.Text) <= 0)
                                {
                                    edtUnitActionHowKeep.Text = "5";
                                }
                                edtUnitActionHowKeep2.Hint = "1-250";
                                if (edtUnitActionHowKeep2.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep2.Text) <= 0)
                                {
                                    edtUnitActionHowKeep2.Text = "5";
                                }
                                edtUnitActionHowKeep.Visibility = ViewStates.Visible;
                                txtUnitActionHow.Visibility = ViewStates.Visible;
                                edtUnitActionHowKeep2.Visibility = ViewStates.Visible;
                                txtUnitActionHow2.Visibility = ViewStates.Visible;
                                layUnitActionDetail3.Visibility = ViewStates.Visible;
                                break;
                            // The first unit is "초" and the second is "0.1초", the reverse of
                            // ACTION_KEEP_100MS_SEC. The order of the suffixes decides which label
                            // goes on which field.
                            case Const.eUnitRelayAction.ACTION_KEEP_SEC_100MS:
                                txtUnitActionHow.Text = "초";
                                txtUnitActionHow2.Text = "0.1초";
                                edtUnitActionHowKeep.Hint = "1-250";
                                if (edtUnitActionHowKeep.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep.Text) <= 0)
                                {
                                    edtUnitActionHowKeep.Text = "5";
                                }
                                edtUnitActionHowKeep2.Hint = "1-250";
                                if (edtUnitActionHowKeep2.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep2.Text) <= 0)
                                {
                                    edtUnitActionHowKeep2.Text = "5";
                                }
                                edtUnitActionHowKeep.Visibility = ViewStates.Visible;
                                txtUnitActionHow.Visibility = ViewStates.Visible;
                                edtUnitActionHowKeep2.Visibility = ViewStates.Visible;
                                txtUnitActionHow2.Visibility = ViewStates.Visible;
                                layUnitActionDetail3.Visibility = ViewStates.Visible;
                                break;
                            // First unit "초", second unit "분".
                            case Const.eUnitRelayAction.ACTION_KEEP_SEC_MIN:
                                txtUnitActionHow.Text = "초";
                                txtUnitActionHow2.Text = "분";
                                edtUnitActionHowKeep.Hint = "1-250";
                                if (edtUnitActionHowKeep.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep.Text) <= 0)
                                {
                                    edtUnitActionHowKeep.Text = "5";
                                }
                                edtUnitActionHowKeep2.Hint = "1-250";
                                if (edtUnitActionHowKeep2.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep2.Text) <= 0)
                                {
                                    edtUnitActionHowKeep2.Text = "5";
                                }
                                edtUnitActionHowKeep.Visibility = ViewStates.Visible;
                                txtUnitActionHow.Visibility = ViewStates.Visible;
                                edtUnitActionHowKeep2.Visibility = ViewStates.Visible;
                                txtUnitActionHow2.Visibility = ViewStates.Visible;
                                layUnitActionDetail3.Visibility = ViewStates.Visible;
                                break;
                            // First unit "초", second unit "10초".
                            case Const.eUnitRelayAction.ACTION_KEEP_SEC_10SEC:
                                txtUnitActionHow.Text = "초";
                                txtUnitActionHow2.Text = "10초";
                                edtUnitActionHowKeep.Hint = "1-250";
                                if (edtUnitActionHowKeep.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep.Text) <= 0)
                                {
                                    edtUnitActionHowKeep.Text = "5";
                                }
                                edtUnitActionHowKeep2.Hint = "1-250";
                                if (edtUnitActionHowKeep2.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep2.Text) <= 0)
                                {
                                    edtUnitActionHowKeep2.Text = "5";
                                }
                                edtUnitActionHowKeep.Visibility = ViewStates.Visible;
                                txtUnitActionHow.Visibility = ViewStates.Visible;
                                edtUnitActionHowKeep2.Visibility = ViewStates.Visible;
                                txtUnitActionHow2.Visibility = ViewStates.Visible;
                                layUnitActionDetail3.Visibility = ViewStates.Visible;
                                break;
                            // Both durations are labelled "분".
                            case Const.eUnitRelayAction.ACTION_KEEP_MIN:
                                txtUnitActionHow.Text = "분";
                                txtUnitActionHow2.Text = "분";
                                edtUnitActionHowKeep.Hint = "1-250";
                                if (edtUnitActionHowKeep.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep.Text) <= 0)
                                {
                                    edtUnitActionHowKeep.Text = "5";
                                }
                                edtUnitActionHowKeep2.Hint = "1-250";
                                if (edtUnitActionHowKeep2.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep2.Text) <= 0)
                                {
                                    edtUnitActionHowKeep2.Text = "5";
                                }
                                edtUnitActionHowKeep.Visibility = ViewStates.Visible;
                                txtUnitActionHow.Visibility = ViewStates.Visible;
                                edtUnitActionHowKeep2.Visibility = ViewStates.Visible;
                                txtUnitActionHow2.Visibility = ViewStates.Visible;
                                layUnitActionDetail3.Visibility = ViewStates.Visible;
                                break;
                            // First unit "분", second unit "0.1초".
                            case Const.eUnitRelayAction.ACTION_KEEP_MIN_100MS:
                                txtUnitActionHow.Text = "분";
                                txtUnitActionHow2.Text = "0.1초";
                                edtUnitActionHowKeep.Hint = "1-250";
                                if (edtUnitActionHowKeep.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep.Text) <= 0)
                                {
                                    edtUnitActionHowKeep.Text = "5";
                                }
                                edtUnitActionHowKeep2.Hint = "1-250";
                                if (edtUnitActionHowKeep2.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep2.Text) <= 0)
                                {
                                    edtUnitActionHowKeep2.Text = "5";
                                }
                                edtUnitActionHowKeep.Visibility = ViewStates.Visible;
                                txtUnitActionHow.Visibility = ViewStates.Visible;
                                edtUnitActionHowKeep2.Visibility = ViewStates.Visible;
                                txtUnitActionHow2.Visibility = ViewStates.Visible;
                                layUnitActionDetail3.Visibility = ViewStates.Visible;
                                break;
                            // First unit "분", second unit "초".
                            case Const.eUnitRelayAction.ACTION_KEEP_MIN_SEC:
                                txtUnitActionHow.Text = "분";
                                txtUnitActionHow2.Text = "초";
                                edtUnitActionHowKeep.Hint = "1-250";
                                if (edtUnitActionHowKeep.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep.Text) <= 0)
                                {
                                    edtUnitActionHowKeep.Text = "5";
                                }
                                edtUnitActionHowKeep2.Hint = "1-250";
                                if (edtUnitActionHowKeep2.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep2.Text) <= 0)
                                {
                                    edtUnitActionHowKeep2.Text = "5";
                                }
                                edtUnitActionHowKeep.Visibility = ViewStates.Visible;
                                txtUnitActionHow.Visibility = ViewStates.Visible;
                                edtUnitActionHowKeep2.Visibility = ViewStates.Visible;
                                txtUnitActionHow2.Visibility = ViewStates.Visible;
                                layUnitActionDetail3.Visibility = ViewStates.Visible;
                                break;
                            // First unit "분", second unit "10초".
                            case Const.eUnitRelayAction.ACTION_KEEP_MIN_10SEC:
                                txtUnitActionHow.Text = "분";
                                txtUnitActionHow2.Text = "10초";
                                edtUnitActionHowKeep.Hint = "1-250";
                                if (edtUnitActionHowKeep.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep.Text) <= 0)
                                {
                                    edtUnitActionHowKeep.Text = "5";
                                }
                                edtUnitActionHowKeep2.Hint = "1-250";
                                if (edtUnitActionHowKeep2.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep2.Text) <= 0)
                                {
                                    edtUnitActionHowKeep2.Text = "5";
                                }
                                edtUnitActionHowKeep.Visibility = ViewStates.Visible;
                                txtUnitActionHow.Visibility = ViewStates.Visible;
                                edtUnitActionHowKeep2.Visibility = ViewStates.Visible;
                                txtUnitActionHow2.Visibility = ViewStates.Visible;
                                layUnitActionDetail3.Visibility = ViewStates.Visible;
                                break;
                            // Both durations are labelled "10초".
                            case Const.eUnitRelayAction.ACTION_KEEP_10SEC:
                                txtUnitActionHow.Text = "10초";
                                txtUnitActionHow2.Text = "10초";
                                edtUnitActionHowKeep.Hint = "1-250";
                                if (edtUnitActionHowKeep.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep.Text) <= 0)
                                {
                                    edtUnitActionHowKeep.Text = "5";
                                }
                                edtUnitActionHowKeep2.Hint = "1-250";
                                if (edtUnitActionHowKeep2.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep2.Text) <= 0)
                                {
                                    edtUnitActionHowKeep2.Text = "5";
                                }
                                edtUnitActionHowKeep.Visibility = ViewStates.Visible;
                                txtUnitActionHow.Visibility = ViewStates.Visible;
                                edtUnitActionHowKeep2.Visibility = ViewStates.Visible;
                                txtUnitActionHow2.Visibility = ViewStates.Visible;
                                layUnitActionDetail3.Visibility = ViewStates.Visible;
                                break;
                            // First unit "10초", second unit "0.1초".
                            case Const.eUnitRelayAction.ACTION_KEEP_10SEC_100MS:
                                txtUnitActionHow.Text = "10초";
                                txtUnitActionHow2.Text = "0.1초";
                                edtUnitActionHowKeep.Hint = "1-250";
                                if (edtUnitActionHowKeep.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep.Text) <= 0)
                                {
                                    edtUnitActionHowKeep.Text = "5";
                                }
                                edtUnitActionHowKeep2.Hint = "1-250";
                                if (edtUnitActionHowKeep2.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep2.Text) <= 0)
                                {
                                    edtUnitActionHowKeep2.Text = "5";
                                }
                                edtUnitActionHowKeep.Visibility = ViewStates.Visible;
                                txtUnitActionHow.Visibility = ViewStates.Visible;
                                edtUnitActionHowKeep2.Visibility = ViewStates.Visible;
                                txtUnitActionHow2.Visibility = ViewStates.Visible;
                                layUnitActionDetail3.Visibility = ViewStates.Visible;
                                break;
                            // First unit "10초", second unit "초".
                            case Const.eUnitRelayAction.ACTION_KEEP_10SEC_SEC:
                                txtUnitActionHow.Text = "10초";
                                txtUnitActionHow2.Text = "초";
                                edtUnitActionHowKeep.Hint = "1-250";
                                if (edtUnitActionHowKeep.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep.Text) <= 0)
                                {
                                    edtUnitActionHowKeep.Text = "5";
                                }
                                edtUnitActionHowKeep2.Hint = "1-250";
                                if (edtUnitActionHowKeep2.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep2.Text) <= 0)
                                {
                                    edtUnitActionHowKeep2.Text = "5";
                                }
                                edtUnitActionHowKeep.Visibility = ViewStates.Visible;
                                txtUnitActionHow.Visibility = ViewStates.Visible;
                                edtUnitActionHowKeep2.Visibility = ViewStates.Visible;
                                txtUnitActionHow2.Visibility = ViewStates.Visible;
                                layUnitActionDetail3.Visibility = ViewStates.Visible;
                                break;
                            // First unit "10초", second unit "분". This is the last of the
                            // two-duration combinations handled here.
                            case Const.eUnitRelayAction.ACTION_KEEP_10SEC_MIN:
                                txtUnitActionHow.Text = "10초";
                                txtUnitActionHow2.Text = "분";
                                edtUnitActionHowKeep.Hint = "1-250";
                                if (edtUnitActionHowKeep.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep.Text) <= 0)
                                {
                                    edtUnitActionHowKeep.Text = "5";
                                }
                                edtUnitActionHowKeep2.Hint = "1-250";
                                if (edtUnitActionHowKeep2.Text == string.Empty || ExternalMethod.ToInt(edtUnitActionHowKeep2.Text) <= 0)
                                {
                                    edtUnitActionHowKeep2.Text = "5";
                                }
                                edtUnitActionHowKeep.Visibility = ViewStates.Visible;
                                txtUnitActionHow.Visibility = ViewStates.Visible;
                                edtUnitActionHowKeep2.Visibility = ViewStates.Visible;
                                txtUnitActionHow2.Visibility = ViewStates.Visible;
                                layUnitActionDetail3.Visibility = ViewStates.Visible;
                                break;
                            // A relay action that none of the cases match only changes the label
                            // and hint to "Not supported". Visibility and field text stay as the
                            // previous selection left them.
                            default:
                                txtUnitActionHow.Text = "Not supported";
                                edtUnitActionHowKeep.Hint = "Not supported";
                                break;
                        }
                        break;
                    // For this unit type the key is not read at all. The detail container and the
                    // first field are always hidden.
                    case Const.eUnitType.WANGJO_RELAY8:
                        layUnitActionDetail3.Visibility = ViewStates.Gone;
                        edtUnitActionHowKeep.Visibility = ViewStates.Gone;
                        break;
                    // Seven motor unit types are listed here. CboUnitConditionHow_ItemSelected
                    // below tests the same seven types, so a new motor type needs adding in both
                    // places.
                    case Const.eUnitType.MOTOR_CONTROL:
                    case Const.eUnitType.MOTOR_MTC485_DC:
                    case Const.eUnitType.MOTOR_MTC485_AC:
                    case Const.eUnitType.MT_5AC:
                    case Const.eUnitType.MT_5DC:
                    case Const.eUnitType.MT_FDC:
                    case Const.eUnitType.MT_8DC:
                        // For motors, the picked key is treated as the name of a motor action
                        // instead of a relay action.
                        Const.eUnitMotorAction motor = ExternalMethod.ParseEnum<Const.eUnitMotorAction>(nodeSpinner.Key);

                        switch (motor)
                        {
                            // UP and DOWN take no duration. The label and hint are cleared and all
                            // duration widgets are hidden, but the field text is left as it was.
                            case Const.eUnitMotorAction.UP:
                            case Const.eUnitMotorAction.DOWN:
                                txtUnitActionHow.Text = "";
                                edtUnitActionHowKeep.Hint = "";
                                layUnitActionDetail3.Visibility = ViewStates.Gone;
                                edtUnitActionHowKeep.Visibility = ViewStates.Gone;
                                edtUnitActionHowKeep2.Visibility = ViewStates.Gone;
                                txtUnitActionHow2.Visibility = ViewStates.Gone;
                                break;
                            // A timed stop uses one duration. Unlike the relay branch, the default
                            // applies only when the field is empty, so a typed "0" is kept. The
                            // default here is "50" with the label "0.1초".
                            case Const.eUnitMotorAction.UP_STOP:
                            case Const.eUnitMotorAction.DOWN_STOP:
                                txtUnitActionHow.Text = "0.1초";
                                edtUnitActionHowKeep.Hint = "1-250";
                                if (edtUnitActionHowKeep.Text == string.Empty)
                                    edtUnitActionHowKeep.Text = "50";
                                layUnitActionDetail3.Visibility = ViewStates.Visible;
                                edtUnitActionHowKeep.Visibility = ViewStates.Visible;
                                edtUnitActionHowKeep2.Visibility = ViewStates.Gone;
                                txtUnitActionHow2.Visibility = ViewStates.Gone;
                                break;
                            // Seconds variant of the timed stop. It also defaults an empty field
                            // to "50" and shows only the first field.
                            case Const.eUnitMotorAction.UP_STOP_S:
                            case Const.eUnitMotorAction.DOWN_STOP_S:
                                txtUnitActionHow.Text = "초";
                                edtUnitActionHowKeep.Hint = "1-250";
                                if (edtUnitActionHowKeep.Text == string.Empty)
                                    edtUnitActionHowKeep.Text = "50";
                                layUnitActionDetail3.Visibility = ViewStates.Visible;
                                edtUnitActionHowKeep.Visibility = ViewStates.Visible;
                                edtUnitActionHowKeep2.Visibility = ViewStates.Gone;
                                txtUnitActionHow2.Visibility = ViewStates.Gone;
                                break;
                            // Minutes variant of the timed stop. It defaults an empty field to "5"
                            // instead of "50".
                            case Const.eUnitMotorAction.UP_STOP_M:
                            case Const.eUnitMotorAction.DOWN_STOP_M:
                                txtUnitActionHow.Text = "분";
                                edtUnitActionHowKeep.Hint = "1-250";
                                if (edtUnitActionHowKeep.Text == string.Empty)
                                    edtUnitActionHowKeep.Text = "5";
                                layUnitActionDetail3.Visibility = ViewStates.Visible;
                                edtUnitActionHowKeep.Visibility = ViewStates.Visible;
                                edtUnitActionHowKeep2.Visibility = ViewStates.Gone;
                                txtUnitActionHow2.Visibility = ViewStates.Gone;
                                break;
                        }
                        // Motor actions not listed in the inner switch fall through with no widget
                        // changes at all.
                        break;
                    // Any other unit type gets no duration input. The label, hint and text are
                    // cleared, and the container and both fields are hidden.
                    default:
                        txtUnitActionHow.Text = "";
                        edtUnitActionHowKeep.Hint = "";
                        edtUnitActionHowKeep.Text = "";
                        layUnitActionDetail3.Visibility = ViewStates.Gone;
                        edtUnitActionHowKeep.Visibility = ViewStates.Gone;
                        edtUnitActionHowKeep2.Visibility = ViewStates.Gone;
                        break;
                }
            }
            catch (Exception ex)
            {
                // The error is only logged. The spinner keeps its new selection, and
                // nodePurposeNew may already hold the new key.
                FuncLog.LogWrite(ex);
            }
        }

        private void CboInequalitySign_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {

        }

        /// <summary>
        /// Runs when the condition-method spinner changes. It reads both condition spinners
        /// directly instead of using the sender. When the selected condition unit is not a motor
        /// and mMotorManual is set, it rebuilds the action unit list and clears the flag.
        /// </summary>
        private void CboUnitConditionHow_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                // The condition spinner's adapter must hold NodeAutoModeUnit items. A null
                // selection or another item type throws, and the exception is only logged below.
                NodeAutoModeUnit nodeSpinner = (NodeAutoModeUnit)cboUnitCondition.SelectedItem;
                NodeCode nodeCode = (NodeCode)cboUnitConditionHow.SelectedItem;

                // All three terms must hold: the unit is not any of the seven motor types, and the
                // flag is set. For example, with mMotorManual true, an RM_4C condition unit
                // triggers the rebuild while MT_5DC does nothing.
                if (nodeSpinner.eUnitType != Const.eUnitType.MOTOR_CONTROL && nodeSpinner.eUnitType != Const.eUnitType.MOTOR_MTC485_AC && nodeSpinner.eUnitType != Const.eUnitType.MOTOR_MTC485_DC
                    && nodeSpinner.eUnitType != Const.eUnitType.MT_5AC && nodeSpinner.eUnitType != Const.eUnitType.MT_5DC && nodeSpinner.eUnitType != Const.eUnitType.MT_8DC
                    && nodeSpinner.eUnitType != Const.eUnitType.MT_FDC && mMotorManual == true)
                {
                    // getUnitActionList is called with false before rebinding, so the spinner is
                    // refilled from the list it produces in mListNodeUnitAction.
                    getUnitActionList(false);
                    // The rebuilt list is bound to cboUnitAction with index 0 selected and left
                    // alignment. Any earlier action unit choice is replaced by the first entry.
                    FuncControl.Spinner<NodeAutoModeUnit>.ListValue(mListNodeUnitAction, ref cboUnitAction, this, 0, eAlignH.Left);
                    // Clearing the flag makes the rebuild run once each time mMotorManual is set,
                    // instead of on every later condition change.
                    mMotorManual = false;
                }
            }
            catch (Exception ex)
            {
                // A failure is logged and mMotorManual stays unchanged, so the next condition
                // change tries the rebuild again.
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// Save handler for the right menu button. INFO mode just closes. A missing gateway, or a
        /// manager-only setting opened by a non-manager, shows an alert and then closes. Otherwise
        /// it builds the summary, enforces limits for ADD and COPY, and shows a confirmation
        /// dialog. The actual send runs only inside that dialog's positive callback.
        /// </summary>
        private async void BtnMenuRight_Click(object sender, EventArgs e)
        {
            try
            {
                // mMode holds enum names as strings, so it is compared with eMode values through
                // ToString and, further down, with literals such as "ADD".
                if (this.mMode == eMode.INFO.ToString())
                {
                    this.Finish();
                    return;
                }

                // The alert is awaited before Finish, so the activity stays open until the user
                // has seen the message.
                if (this.mNodeGateway == null)
                {
                    await FuncLog.AlertAsync(this, "알림", "등록 할 수 있는 보드가 존재하지 않습니다.");
                    this.Finish();
                    return;
                }

                // The block applies only when the current user is not a manager and an existing
                // setting is marked isManager. A null mNodeEventSetting passes this check.
                if (BeanFactory.User.UserAuth.Manager == false && mNodeEventSetting != null && mNodeEventSetting.isManager == true)
                {
                    await FuncLog.AlertAsync(this, "알림", "데이터를 관리 할 수 있는 권한이 없습니다..");
                    this.Finish();
                    return;
                }

                // A short vibration gives feedback once the early exits have been passed. It
                // happens before the mode is known to need a dialog.
                FuncSystem.Vibrator(this, 30);
                // The builder is created for every mode that reaches here, but it is only shown
                // for ADD, UPDATE and COPY.
                AlertDialog.Builder builder = new AlertDialog.Builder(this);

                // The summary strings below are built from mNodeEventSetting. This call therefore
                // runs before them so the text matches what will be sent.
                setEventSetting();

                // The day-of-week bits, the time window, the condition text and the action text
                // make up both the dialog message and the stored comment below.
                string dayOfWeekStr = FuncStateString.DayOfWeekStringFromBinary(mNodeEventSetting.dayOfWeekBin);
                string timerWhen = FuncStateString.StartEndTimeCycle(mNodeEventSetting);
                // The condition text uses mNodeUnitCondition.nodeUnit directly, while the action
                // text below is built only when its inputs are non-null.
                string eventCondition = FuncStateString.EventUnitCondition(mNodeEventSetting, mNodeUnitCondition.nodeUnit);
                string eventAction = string.Empty;
                string relation = string.Empty;

                // If either object is null, eventAction stays empty and the summary simply has a
                // blank action part.
                if (mNodeEventSetting != null && mNodeUnitAction != null)
                    eventAction = FuncStateString.EventUnitAction(mNodeEventSetting, mNodeUnitAction.nodeUnit);

                // Only these three modes continue. Any other mode value ends here with nothing
                // shown or sent.
                if (mMode == eMode.ADD.ToString() || mMode == eMode.UPDATE.ToString() || mMode == eMode.COPY.ToString())
                {
                    // The settings already known for this gateway are selected by macAddress from
                    // the in-memory list in BeanFactory.Current.listMode. The limits below count
                    // this list.
                    List<NodeModeSetting> list = BeanFactory.Current.listMode.Where(n => n.macAddress == mNodeEventSetting.macAddress).ToList();

                    // The limits are checked only when a new entry would be created. UPDATE
                    // replaces an existing one, so it skips them.
                    if (mMode == eMode.ADD.ToString() || mMode == eMode.COPY.ToString())
                    {
                        // LORA_GW and NONE gateways allow 200 settings in total and 16 IR groups.
                        // GW_PC allows 500 and 16, and every other firmware type allows 32 and 8.
                        if (mNodeGateway.eFirmwareVersionType == eFirmwareType.LORA_GW || mNodeGateway.eFirmwareVersionType == eFirmwareType.NONE)
                        {
                            // With >= the limit is inclusive: 199 existing settings still allow
                            // one more, while 200 existing settings block the 201st.
                            if (list.Count >= 200)
                            {
                                FuncLog.ToastShort(this, string.Format("{0} 등록은 Gateway당 최대 200개까지만 가능합니다.", mModeClassifyName));
                                return;
                            }
                            else
                            {
                                //그룹 ID로 카운트 해야 됨
                                if (mNodeEventSetting.eActionType == Const.eScheduleActionType.IR && list.Where(n => n.eActionType == Const.eScheduleActionType.IR).GroupBy(n => n.actionNum).Count() >= 16)
                                {
                                    // Reached when the new setting is IR and the existing IR
                                    // settings span 16 or more distinct actionNum values. For
                                    // example, 20 IR rows spread over 10 actionNum values count as
                                    // 10 and pass.
                                    FuncLog.ToastShort(this, "IR 등록은 Gateway당 최대 16개까지만 가능합니다.");
                                    return;
                                }
                            }
                        }
                        else if (mNodeGateway.eFirmwareVersionType == eFirmwareType.GW_PC)
                        {
                            // GW_PC gateways take 500 settings. 500 existing entries block the
                            // next one, while 499 allow it.
                            if (list.Count >= 500)
                            {
                                FuncLog.ToastShort(this, string.Format("{0} 등록은 Gateway당 최대 500개까지만 가능합니다.", mModeClassifyName));
                                return;
                            }
                            else
                            {
                                //그룹 ID로 카운트 해야 됨
                                if (mNodeEventSetting.eActionType == Const.eScheduleActionType.IR && list.Where(n => n.eActionType == Const.eScheduleActionType.IR).GroupBy(n => n.actionNum).Count() >= 16)
                                {
                                    // This uses the same grouped IR count as the LORA_GW branch,
                                    // with the same limit of 16 distinct actionNum values.
                                    FuncLog.ToastShort(this, "IR 등록은 Gateway당 최대 16개까지만 가능합니다.");
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // All remaining firmware types allow only 32 settings per gateway.
                            if (list.Count >= 32)
                            {
                                FuncLog.ToastShort(this, string.Format("{0} 등록은 Gateway당 최대 32개까지만 가능합니다.", mModeClassifyName));
                                return;
                            }
                            else
                            {
                                //그룹 ID로 카운트 해야 됨
                                if (mNodeEventSetting.eActionType == Const.eScheduleActionType.IR && list.Where(n => n.eActionType == Const.eScheduleActionType.IR).GroupBy(n => n.actionNum).Count() >= 8)
                                {
                                    // For these gateways the IR limit is 8 distinct actionNum
                                    // groups. For example, 8 IR groups already present block a new
                                    // IR setting, whatever the total count is.
                                    FuncLog.ToastShort(this, "IR 등록은 Gateway당 최대 8개까지만 가능합니다.");
                                    return;
                                }
                            }
                        }
                    }

                    // ADD and COPY share the same "add" title. UPDATE gets a "change" title.
                    switch (this.mMode)
                    {
                        case "ADD":
                            builder.SetTitle(string.Format("{0} 설정 추가\r\n", mModeClassifyName));
                            break;
                        case "UPDATE":
                            builder.SetTitle(string.Format("{0} 설정 정보 변경\r\n", mModeClassifyName));
                            break;
                        case "COPY":
                            builder.SetTitle(string.Format("{0} 설정 추가\r\n", mModeClassifyName));
                            break;
                    }

                    // The message joins the four summary parts with line breaks and ends with the
                    // confirmation question using mModeClassifyName.
                    builder.SetMessage(string.Format("\r\n{0} {1}\r\n{2} {3}\r\n\r\n{4} 설정을 등록 하시겠습니까?", dayOfWeekStr, timerWhen, eventCondition, eventAction, mModeClassifyName));
                    // Everything in this callback runs only after the user confirms. It shows
                    // progress, stamps the setting, sends it off the UI thread, waits, and then
                    // reports the outcome.
                    builder.SetPositiveButton("확인", async (senderAlert, args) =>
                    {
                        bool result = false;
                        FuncLog.AlertProgress(this, string.Format("{0} 설정을 등록 중입니다.", mModeClassifyName));

                        // The stored comment holds the same four parts as the dialog, separated by
                        // single spaces.
                        mNodeEventSetting.comment = string.Format("{0} {1} {2} {3}", dayOfWeekStr, timerWhen, eventCondition, eventAction);

                        // Only an exactly empty actionName is replaced by the action summary. A
                        // non-empty name or a null name is left as it is.
                        if (mNodeEventSetting.actionName == string.Empty)
                            mNodeEventSetting.actionName = string.Format("{0}", eventAction);

                        if (mMode == eMode.ADD.ToString() || mMode == eMode.COPY.ToString())
                        {
                            // ADD and COPY get a fresh eventKey built from the current time as a
                            // Unix timestamp in seconds. UPDATE keeps the existing key.
                            mNodeEventSetting.eventKey = FuncDateTime.DateTimeToUnixTimeStampSecond(DateTime.Now).ToString();
                        }

                        switch (this.mMode)
                        {
                            case "ADD":
                            case "COPY":
                                // LORA_GW, GW_PC and NONE gateways use the _New calls. Any other
                                // firmware type uses the plain Add, and the same split applies to
                                // Update below.
                                if (mNodeGateway.eFirmwareVersionType == eFirmwareType.LORA_GW || mNodeGateway.eFirmwareVersionType == eFirmwareType.GW_PC || mNodeGateway.eFirmwareVersionType == eFirmwareType.NONE)
                                    result = await Task.Run(() => DMLAutoMode.Add_New(mNodeEventSetting));
                                else
                                    result = await Task.Run(() => DMLAutoMode.Add(mNodeEventSetting));
                                // Each DMLAutoMode call runs inside Task.Run, so the UI thread is
                                // free while it works. The await brings control back for the UI
                                // calls that follow.
                                break;
                            // UPDATE sends the setting with its existing eventKey, because the key
                            // is only regenerated for ADD and COPY above.
                            case "UPDATE":
                                if (mNodeGateway.eFirmwareVersionType == eFirmwareType.LORA_GW || mNodeGateway.eFirmwareVersionType == eFirmwareType.GW_PC || mNodeGateway.eFirmwareVersionType == eFirmwareType.NONE)
                                    result = await Task.Run(() => DMLAutoMode.Update_New(mNodeEventSetting));
                                else
                                    result = await Task.Run(() => DMLAutoMode.Update(mNodeEventSetting));
                                break;
                        }

                        // The progress stays up for this fixed 4000 ms pause whether the send
                        // succeeded or failed.
                        await Task.Delay(4000);

                        // On success the caller receives Result.Ok and this activity closes.
                        if (result == true)
                        {
                            FuncLog.ToastShort(this, string.Format("{0} 설정이 정상적으로 전달 되었습니다.", mModeClassifyName));
                            SetResult(Android.App.Result.Ok);
                            this.Finish();
                        }
                        else
                        {
                            // On failure the progress is closed and an alert is shown. The
                            // activity stays open, so the user can press the button again.
                            FuncLog.AlertProgressEnd(string.Format("{0} 설정 등록 중입니다.", mModeClassifyName));
                            FuncLog.Alert(this, string.Format("{0} 설정을 등록하는데 실패하였습니다.", mModeClassifyName));
                        }
                    });
                    // Cancelling only dismisses mProgress. No setting is changed or sent.
                    builder.SetNegativeButton("취소", (senderAlert, args) =>
                    {
                        mProgress.Dismiss();
                    });

                    // Showing the dialog ends the handler at once. The save path continues only
                    // through the button callbacks above.
                    Dialog dialog = builder.Create();
                    dialog.Show();
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown before the dialog is shown are logged here, and mProgress is
                // dismissed.
                FuncLog.LogWrite(ex);
                mProgress.Dismiss();
            }
        }
    }
}
