/*
 * Plain data holders for time-slot and week selection. Each time slot has an optional date, a
 * start and a duration. The week picker holds a selected week within allowed bounds. A save result
 * bundles slots, a week range and a radio choice.
 */
using BlazorCore.Pages.Common.Admin;
using System;
using System.Collections.Generic;

namespace galteVio.Shared.Pages.Common
{
    /// <summary>
    /// This class declares no members.
    /// </summary>
    class Models
    {
    }
    public class TimeSlotsModel
    {
        public DateTime? RecordDate { get; set; }
        public int WorkingStart { get; set; }
        public int WorkingDuration { get; set; }
    }
    public class WeekPickerModel
    {
        public DateTime? SelectedWeek { get; set; }
        public DateTime MinAllowedWeek { get; set; } = new DateTime(2023, 1, 1);
        public DateTime MaxAllowedWeek { get; set; } = new DateTime(2025, 12, 31);
    }
    public class SaveResultEventArgsModel
    {
        public List<TimeSlotsModel>? TimeSlots { get; set; }
        public DateTime? WeekFrom { get; set; }
        public DateTime? WeekTo { get; set; }
        /// <summary>
        /// Unlike the nullable fields, RadioValue starts as an empty string and never as null.
        /// </summary>
        public string RadioValue { get; set; } = String.Empty;
    }

}
