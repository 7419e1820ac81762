// Part of the Android stand-in: points where other parts of the stand-in (the launcher's widget host)
// watch activities start and close and the broadcasts the app sends.
using System;
using System.Collections.Generic;
using Android.App;

namespace Host
{
    public partial class Phone
    {
        /// <summary>Run for each activity just before its OnCreate.</summary>
        public static readonly List<Action<Activity>> Starting = new List<Action<Activity>>();
        /// <summary>Run for each activity when it has closed (its result set).</summary>
        public static readonly List<Action<Activity>> Finished = new List<Action<Activity>>();
        /// <summary>Run for each broadcast the app sends.</summary>
        public static readonly List<Action<Android.Content.Intent>> Broadcasting = new List<Action<Android.Content.Intent>>();
    }
}
