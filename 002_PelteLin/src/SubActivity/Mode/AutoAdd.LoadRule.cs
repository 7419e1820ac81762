/*
 * Loads one saved automation rule through the REST layer and copies it into the activity's form:
 * name, schedule type, start and end times, weekdays, alarm targets, feature switches and alarm
 * group. The rule is keyed by a device MAC address and an event key held in fields. The left menu
 * button returns Result.Ok to the calling activity and closes this one.
 */
using System;
using Android;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.Views;
using Android.Content;
using Android.Graphics;
using Android.Content.PM;
using Android.Preferences;
using PelteLin.Common;
using PelteLin.Models;
using PelteLin.Simple;
using PelteLin.REST;
using System.Collections.Generic;

namespace PelteLin.SubActivity.Mode
{
    public partial class AutoAdd : Activity, IOnLongClickListener, IOnClickListener
    {
        private List<NodeUnit> mListNodeGroupUnit = new List<NodeUnit>();
        private List<NodeAutoModeUnit> mListNodeUnitCondition = new List<NodeAutoModeUnit>();
        private List<NodeAutoModeUnit> mListNodeUnitAction = new List<NodeAutoModeUnit>();

        /// <summary>
        /// getEventSetting only queries when mMacAddress and mEventKey are both non-empty; if
        /// either still holds the empty default, it returns false without touching the form.
        /// </summary>
        private string mMacAddress = string.Empty;
        private string mEventKey = string.Empty;
        private string mMode = string.Empty;
        private string mModeClassify = string.Empty;
        private string mModeClassifyName = string.Empty;

        private List<NodeModeSetting> mListScheduleData = new List<NodeModeSetting>();
        private List<NodeGatewayRelay> mListRelay = new List<NodeGatewayRelay>();
        private List<NodeUnit485> mListUnit485 = new List<NodeUnit485>();
        private List<NodeIRInfo> mListIRInfo = new List<NodeIRInfo>();

        /// <summary>
        /// Returns true only when a rule was fetched and applied to the form. It returns false for
        /// empty keys, a null fetch result or any exception, which is logged rather than rethrown.
        /// </summary>
        private bool getEventSetting()
        {

            try
            {
                if (mMacAddress == String.Empty || mEventKey == String.Empty)
                {
                    return false;
                }

                #region :: 자동화 정보 읽기 ::

                mNodeEventSetting = REST.DMLAutoMode.GetInformation(mMacAddress, mEventKey);
                if (mNodeEventSetting != null)
                {
                    edtActionName.Text = mNodeEventSetting.actionName;
                    swAlarmUse.Checked = mNodeEventSetting.isAlarm;

                    // Numbers are zero-padded so fixed positions can be sliced: startTime 930
                    // becomes "0930", giving hour 9 and minute 30. PadLeft never shortens, so
                    // longer values keep their length.
                    string dayOfWeek = mNodeEventSetting.dayOfWeekBin.ToString().PadLeft(7, '0');
                    string startTime = mNodeEventSetting.startTime.ToString().PadLeft(4, '0');
                    string endTime = mNodeEventSetting.endTime.ToString().PadLeft(4, '0');

                    // A cycleMinute of 10000 marks a specific-time rule, which hides and zeroes
                    // the cycle-minute input. Otherwise equal start and end times mean always
                    // active, and different times mean a bounded interval.
                    if (mNodeEventSetting.cycleMinute == 10000)
                    {
                        // 특정 시간
                        radSpecificTime.Checked = true;
                        layCycleMinute.Visibility = ViewStates.Gone;
                        edtCycleMinute.Text = "0";

                    }
                    else
                    {
                        if (startTime == endTime)
                        {
                            // 항시
                            radAlways.Checked = true;
  
                        }
                        else
                        {
                            // 시간제 한
                            radTimeInterval.Checked = true;
  
                        }
                    }

                    tpStartTime.Hour = FuncMath.Vali(startTime.Substring(0, 2));
                    tpStartTime.Minute = FuncMath.Vali(startTime.Substring(2, 2));
                    tpEndTime.Hour = FuncMath.Vali(endTime.Substring(0, 2));
                    tpEndTime.Minute = FuncMath.Vali(endTime.Substring(2, 2));

                    if (dayOfWeek.Length >= 7)
                    {
                        // Index 0 is Sunday and index 6 is Saturday, so a dayOfWeekBin of 1000001
                        // checks only Sunday and Saturday.
                        toggleSun.Checked = (dayOfWeek.Substring(0, 1) == "1");
                        toggleMon.Checked = (dayOfWeek.Substring(1, 1) == "1");
                        toggleTue.Checked = (dayOfWeek.Substring(2, 1) == "1");
                        toggleWed.Checked = (dayOfWeek.Substring(3, 1) == "1");
                        toggleThu.Checked = (dayOfWeek.Substring(4, 1) == "1");
                        toggleFri.Checked = (dayOfWeek.Substring(5, 1) == "1");
                        toggleSat.Checked = (dayOfWeek.Substring(6, 1) == "1");
                    }

                    // alarmTarget is read as a set of letter flags; each toggle is checked when
                    // its letter appears anywhere in the string.
                    toggleDelegage.Checked = (mNodeEventSetting.alarmTarget.IndexOf("Y") >= 0);
                    toggleManager.Checked = (mNodeEventSetting.alarmTarget.IndexOf("M") >= 0);
                    toggleUser.Checked = (mNodeEventSetting.alarmTarget.IndexOf("N") >= 0);
                    toggleDeveloper.Checked = (mNodeEventSetting.alarmTarget.IndexOf("C") >= 0);

                    // Checked when any of the first seven day characters is "0", meaning not every
                    // day is selected; "1111111" leaves it unchecked.
                    if (dayOfWeek.Substring(0, 7).IndexOf("0") >= 0)
                    {
                        toggleDayOfWeek.Checked = true;
                    }
                    else
                    {
                        toggleDayOfWeek.Checked = false;
                    }

                    // These switches are only ever set to true here, so a false flag leaves the
                    // state the switch already had.
                    if (mNodeEventSetting.isAlarm)
                    {
                        swAlarmUse.Checked = true;
                    }
                    if (mNodeEventSetting.isSiren)
                    {
                        swSirenUse.Checked = true;
                    }
                    if (mNodeEventSetting.isManager)
                    {
                        swManagerUse.Checked = true;
                    }
                    if (mNodeEventSetting.isSetup)
                    {
                        swSetupUse.Checked = true;
                    }


                    if (mNodeEventSetting != null)
                    {
                        // Spinner positions mirror indexes in BeanFactory.Current.listGroup. With
                        // duplicate group IDs the last match wins, and no match leaves the
                        // selection unchanged.
                        for (int i = 0; i < BeanFactory.Current.listGroup.Count; i++)
                        {
                            if (BeanFactory.Current.listGroup[i].groupID == mNodeEventSetting.groupID)
                            {
                                cboAlarmGroup.SetSelection(i);
                            }
                        }
                    }

                    return true;
                }


                #endregion
            }
            catch (Exception e)
            {
                FuncLog.LogWrite(e);
            }

            return false;

        }

        private void BtnMenuLeft_Click(object sender, EventArgs e)
        {
            try
            {
                FuncSystem.Vibrator(this, 30);
                // The result is set before Finish so the calling activity receives Ok when this
                // one closes.
                SetResult(Result.Ok);
                Finish();
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }
        public void OnLongClick(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder viewHolder)
        {
        }

        public void OnClick(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder viewHolder)
        {

        }
    }
}
