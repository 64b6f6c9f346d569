/*
 * Turns the repeat settings of a calendar entry, read from a DataRow, into a Redemption
 * RDORecurrencePattern, with one method each for weekly, monthly-by-date, monthly-by-weekday and
 * yearly patterns. Each method reads the same Repeat* columns, sets RecurrenceType and Interval,
 * then sets day masks, day of month or instance from RepeatAdjust and an end from RepeatFor or
 * from the comma-separated list of repeat dates. The weekly builder can fall back on a helper that
 * works out the weekdays from that date list. The same partial class also holds duration helpers,
 * a contact-folder creator that writes the shared m_objDestFolder field, and an e-mail ID trimmer.
 * Every method logs exceptions through m_objLogFile and swallows them, so a pattern can be left
 * partly set.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using LNUtil;
using PrinoVex.DBUtility;
using System.Collections.Generic;
using System.Data;
using System.Xml.Schema;
using System.Resources;
using System.Data.SqlClient;
using System.DirectoryServices;
using PrinoVex;
using PrinoVex.MailMigration.Actions ;
using log4net;
using Redemption;
using Microsoft.Win32;
using System.Runtime.CompilerServices;
namespace PrinoVex.MailMigration
{
    internal partial class NsfToPstConversion
    {
        /// <summary>
        /// Bit flags for DayOfWeekMask, one bit per weekday from Sunday (1) to Saturday (64), so
        /// several days can be ORed into one mask; the keys "0" to "6" used below map to them in
        /// the same Sunday-first order.
        /// </summary>
        private const int DAY_MASK_SUNDAY = 1;
        private const int DAY_MASK_MONDAY = 2;
        private const int DAY_MASK_TUESDAY = 4;
        private const int DAY_MASK_WEDNESDAY = 8;
        private const int DAY_MASK_THURSDAY = 16;
        private const int DAY_MASK_FRIDAY = 32;
        private const int DAY_MASK_SATURDAY = 64;
    
        #region Folder Hierarchy

        /// <summary>
        /// Builds a weekly pattern: sets the interval, builds the weekday mask from RepeatAdjust
        /// (or from the dates themselves), and sets either an occurrence count or an end date when
        /// RepeatHow is "F".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createWeeklyReccurrance(ref RDORecurrencePattern objRecurrence, DataRow p_objDataRow, string str_dispRepeatDateList)
        {
            String strRepeatInterval = "";
            String strRepeatUnit = "";
            String strRepeatForUnit = "";
            String strRepeatHow = "";
            String strRepeatAdjust = "";
            int iRepeatFor = 0;
            int iDayDuration = 0;
            DateTime dtStartDateTime = DateTime.MinValue;
            DateTime dtEndDateTime = DateTime.MinValue;
            String[] arrWeekDays = null;
            try
            {
                // A DBNull column is only logged at debug level and leaves its variable as an
                // empty string, so later checks treat it as not set.
                if (p_objDataRow["RepeatInterval"] != System.DBNull.Value)
                    strRepeatInterval = p_objDataRow["RepeatInterval"].ToString();
                else
                    m_objLogFile.Debug("RepeatInterval field is null.");
                if (p_objDataRow["RepeatUnit"] != System.DBNull.Value)
                    strRepeatUnit = p_objDataRow["RepeatUnit"].ToString();
                else
                    m_objLogFile.Debug("RepeatUnit field is null.");

                if (p_objDataRow["RepeatForUnit"] != System.DBNull.Value)
                    strRepeatForUnit = p_objDataRow["RepeatForUnit"].ToString();
                else
                    m_objLogFile.Debug("RepeatForUnit field is null.");

                if (p_objDataRow["RepeatHow"] != System.DBNull.Value)
                    strRepeatHow = p_objDataRow["RepeatHow"].ToString();
                else
                    m_objLogFile.Debug("RepeatHow field is null.");

                if (p_objDataRow["RepeatAdjust"] != System.DBNull.Value)
                    strRepeatAdjust = p_objDataRow["RepeatAdjust"].ToString();
                else
                    m_objLogFile.Debug("RepeatAdjust field is null.");

            

                // The pattern's StartTime is the base for any end date computed from RepeatFor, so
                // it must be set on objRecurrence before this call.
                dtStartDateTime = objRecurrence.StartTime;
                dtEndDateTime =objRecurrence.StartTime;

                int iMaxInterval = 0;
                objRecurrence.RecurrenceType = rdoRecurrenceType.olRecursWeekly;

                // A missing interval leaves the pattern's Interval as it is; a zero interval is
                // raised to 1; any other value is used as is, e.g. "2" repeats every second week.
                if (!String.IsNullOrEmpty(strRepeatInterval))
                {
                    // Convert.ToInt32 throws on a non-numeric value; the outer catch logs it and
                    // the pattern keeps only what was set so far (here just the weekly type).
                    if (Convert.ToInt32(strRepeatInterval) != 0)
                    {
                        objRecurrence.Interval = Convert.ToInt32(strRepeatInterval);
                        iMaxInterval = Convert.ToInt32(strRepeatInterval);
                        iMaxInterval = iMaxInterval * -7;
                    }
                    else
                    {
                        objRecurrence.Interval = 1;
                        iMaxInterval = -7;
                    }
                }
                // RepeatAdjust holds weekday keys separated by ';', e.g. "1;3;5" for Monday,
                // Wednesday and Friday.
                if (strRepeatAdjust != null && strRepeatAdjust != "")
                {
                    arrWeekDays = strRepeatAdjust.Split(';');
                }
                // When RepeatAdjust gave no weekdays, they are worked out from the dates in the
                // repeat list instead.
                if (arrWeekDays == null || arrWeekDays.Length == 0)
                {
                    if (str_dispRepeatDateList != "" && str_dispRepeatDateList != null)
                    {
                        calculateDayDuration(str_dispRepeatDateList, out iDayDuration, out arrWeekDays);
                    }
                }
                // An empty array here lets the Length checks below run without a null test.
                if (arrWeekDays == null)
                    arrWeekDays = new String[0];
                String strDayKey;
                // A single key replaces the whole mask with one weekday bit.
                if (arrWeekDays.Length == 1)
                {
                    if (!String.IsNullOrEmpty(arrWeekDays[0].ToString()))
                    {
                        strDayKey = arrWeekDays[0].ToString();
                        // Keys outside "0" to "6" match no case and leave the mask unchanged.
                        switch (strDayKey)
                        {
                            case "0":
                                objRecurrence.DayOfWeekMask = DAY_MASK_SUNDAY;
                                break;
                            case "1":
                                objRecurrence.DayOfWeekMask = DAY_MASK_MONDAY;
                                break;
                            case "2":
                                objRecurrence.DayOfWeekMask = DAY_MASK_TUESDAY;
                                break;
                            case "3":
                                objRecurrence.DayOfWeekMask = DAY_MASK_WEDNESDAY;
                                break;
                            case "4":
                                objRecurrence.DayOfWeekMask = DAY_MASK_THURSDAY;
                                break;
                            case "5":
                                objRecurrence.DayOfWeekMask = DAY_MASK_FRIDAY;
                                break;
                            case "6":
                                objRecurrence.DayOfWeekMask = DAY_MASK_SATURDAY;
                                break;
                        }
                    }
                }
                else if (arrWeekDays.Length > 1)
                {
                    // Several keys are ORed into the mask, e.g. "1;3;5" gives 2 | 8 | 32 = 42;
                    // empty parts such as a trailing ';' are skipped.
                    foreach (String arrDays in arrWeekDays)
                    {
                        if (!String.IsNullOrEmpty(arrDays))
                        {
                            strDayKey = arrDays;

                            switch (strDayKey)
                            {
                                case "0":
                                    objRecurrence.DayOfWeekMask |= DAY_MASK_SUNDAY;
                                    break;
                                case "1":
                                    objRecurrence.DayOfWeekMask |= DAY_MASK_MONDAY;
                                    break;
                                case "2":
                                    objRecurrence.DayOfWeekMask |= DAY_MASK_TUESDAY;
                                    break;
                                case "3":
                                    objRecurrence.DayOfWeekMask |= DAY_MASK_WEDNESDAY;
                                    break;
                                case "4":
                                    objRecurrence.DayOfWeekMask |= DAY_MASK_THURSDAY;
                                    break;
                                case "5":
                                    objRecurrence.DayOfWeekMask |= DAY_MASK_FRIDAY;
                                    break;
                                case "6":
                                    objRecurrence.DayOfWeekMask |= DAY_MASK_SATURDAY;
                                    break;
                            }
                        }
                    }
                }

                // "F" means the repeat runs for RepeatFor units of RepeatForUnit; any other value
                // sets no end, so the pattern keeps its existing end settings.
                if (strRepeatHow == "F")
                {
                    // This is an unboxing cast, so RepeatFor must hold a boxed Int32; DBNull or
                    // another numeric type throws and is caught and logged below.
                    iRepeatFor = (int)p_objDataRow["RepeatFor"];
                    int iDatesCount = 0;
                    DateTime dtTemp = DateTime.MinValue;
                    String[] arrEndDates = null;
                    // The list of repeat dates is comma-separated; its last entry is taken as the
                    // final occurrence.
                    if ((str_dispRepeatDateList != null) && (str_dispRepeatDateList != ""))
                    {
                        arrEndDates = str_dispRepeatDateList.Split(',');
                    }
                    switch (strRepeatForUnit)
                    {
                        // For weeks, a listed final date wins; without the list, the count is
                        // weeks times the number of weekdays.
                        case "W":
                            if (iRepeatFor > 0)
                            {
                                if (arrWeekDays.Length > 0)
                                {
                                    // E.g. RepeatFor 4 with weekdays "1;3;5" gives 4 * 3 = 12
                                    // occurrences.
                                    iRepeatFor *= arrWeekDays.Length;
                                }
                                if (arrEndDates != null)
                                {
                                    // Convert.ToDateTime parses with the current culture, so the
                                    // list's date format must match it.
                                    dtTemp = Convert.ToDateTime(arrEndDates[arrEndDates.Length - 1]);
                                    objRecurrence.PatternEndDate = dtTemp;
                                }
                                else
                                    objRecurrence.Occurrences = iRepeatFor;
                            }
                            break;
                        // For months, the end is first computed as StartTime plus RepeatFor
                        // months, e.g. a start on the 15th with RepeatFor 3 gives the 15th three
                        // months later.
                        case "M":
                            dtEndDateTime = dtEndDateTime.AddMonths(iRepeatFor);
                            if (arrEndDates != null)
                                dtTemp = Convert.ToDateTime(arrEndDates[arrEndDates.Length - 1]);
                            // dtTemp stays DateTime.MinValue when there is no date list, so this
                            // step only runs when a last listed date exists.
                            if (dtTemp != DateTime.MinValue)
                            {
                                iDatesCount = 0;
                                // The whole-day gap from the last listed date to the computed end
                                // (at least 1) is taken off the computed end.
                                calculateDayDuration(dtTemp, dtEndDateTime, out iDatesCount);
                                if (iDatesCount > 0)
                                {
                                    iDatesCount = iDatesCount * -1;
                                    dtEndDateTime = dtEndDateTime.AddDays(iDatesCount);
                                }
                            }
                            // Net effect: with a date list the pattern ends on the last listed
                            // date; without one it ends on StartTime plus RepeatFor months.
                            if (arrEndDates!=null)
                            {
                                dtTemp = Convert.ToDateTime(arrEndDates[arrEndDates.Length - 1]);
                                objRecurrence.PatternEndDate = dtTemp;
                            }
                            else
                                objRecurrence.PatternEndDate = dtEndDateTime;
                            break;
                        // Same steps as the month case, with RepeatFor counted in years: with a
                        // list the last listed date is the end, otherwise StartTime plus RepeatFor
                        // years.
                        case "Y":
                            dtEndDateTime = dtEndDateTime.AddYears(iRepeatFor);
                            if (arrEndDates != null)
                                dtTemp = Convert.ToDateTime(arrEndDates[arrEndDates.Length - 1]);
                            if (dtTemp != DateTime.MinValue)
                            {
                                iDatesCount = 0;
                                calculateDayDuration(dtTemp, dtEndDateTime, out iDatesCount);
                                if (iDatesCount > 0)
                                {
                                    iDatesCount = iDatesCount * -1;
                                    dtEndDateTime = dtEndDateTime.AddDays(iDatesCount);
                                }
                            }
                            if (arrEndDates != null)
                            {
                                dtTemp = Convert.ToDateTime(arrEndDates[arrEndDates.Length - 1]);
                                objRecurrence.PatternEndDate = dtTemp;
                            }
                            else
                                objRecurrence.PatternEndDate = dtEndDateTime;
                            break;
                    }
                }
            }
            catch (Exception objExp)
            {
                // Errors are logged with the NSF name and stack trace and not rethrown, so the
                // caller gets back whatever the pattern held when the error occurred.
                m_objLogFile.Error("-------------"+m_strNSFName+"---------------");
                m_objLogFile.Error("NsfToPstConversion class -> createWeeklyReccurrance() : " + objExp.Message);
                m_objLogFile.Error(" Stack Strace : "+ objExp.StackTrace);
            }
        }


        /// <summary>
        /// Builds a monthly pattern on a fixed day of the month, taken from the first RepeatAdjust
        /// entry, with an end date from the last listed repeat date when RepeatHow is "F".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createMonthlybyDate(ref RDORecurrencePattern objRecurrence, DataRow p_objDataRow, string str_dispRepeatDateList)
        {
            String strRepeatInterval = "";
            String strRepeatUnit = "";
            String strRepeatForUnit = "";
            String strRepeatHow = "";
            String strRepeatAdjust = "";

            int iRepeatFor = 0;
            int iDayDuration = 0;
            DateTime dtStartDateTime = DateTime.MinValue;
            DateTime dtEndDateTime = DateTime.MinValue;
            try
            {
                if (p_objDataRow["RepeatInterval"] != System.DBNull.Value)
                    strRepeatInterval = p_objDataRow["RepeatInterval"].ToString();
                else
                    m_objLogFile.Debug("RepeatInterval field is null.");
                if (p_objDataRow["RepeatUnit"] != System.DBNull.Value)
                    strRepeatUnit = p_objDataRow["RepeatUnit"].ToString();
                else
                    m_objLogFile.Debug("RepeatUnit field is null.");

                if (p_objDataRow["RepeatForUnit"] != System.DBNull.Value)
                    strRepeatForUnit = p_objDataRow["RepeatForUnit"].ToString();
                else
                    m_objLogFile.Debug("RepeatForUnit field is null.");

                if (p_objDataRow["RepeatHow"] != System.DBNull.Value)
                    strRepeatHow = p_objDataRow["RepeatHow"].ToString();
                else
                    m_objLogFile.Debug("RepeatHow field is null.");

                if (p_objDataRow["RepeatAdjust"] != System.DBNull.Value)
                    strRepeatAdjust = p_objDataRow["RepeatAdjust"].ToString();
                else
                    m_objLogFile.Debug("RepeatMDAdjust field [MD] is null.");

                
                dtStartDateTime = objRecurrence.StartTime;
                dtEndDateTime = objRecurrence.StartTime;

                int iInterval = 0;
                // Interval counts months here: a zero interval becomes 1, and a missing one leaves
                // the pattern's Interval as it is.
                objRecurrence.RecurrenceType = rdoRecurrenceType.olRecursMonthly;

                if (!String.IsNullOrEmpty(strRepeatInterval))
                {
                    if (Convert.ToInt32(strRepeatInterval) != 0)
                    {
                        objRecurrence.Interval = Convert.ToInt32(strRepeatInterval);
                        iInterval = Convert.ToInt32(strRepeatInterval);
                        iInterval = iInterval * -1;
                    }
                    else
                    {
                        objRecurrence.Interval = 1;
                        iInterval = -1;
                    }
                }
                String strMD = null, strMonth = null, strDate = null;
                String[] arrSplitMD = null;

                if (!String.IsNullOrEmpty(strRepeatAdjust))
                {
                    // Only the first ';'-separated entry is used; later entries are ignored.
                    String[] arrSplitMonthWise = strRepeatAdjust.Split(';');
                    strMD = arrSplitMonthWise[0];

                    String[] arrVal = strMD.Split('.');
                    // An entry with two dot-separated parts takes the second as the day, e.g.
                    // "3.15" gives DayOfMonth 15; a plain "15" gives the same. An entry with more
                    // than one dot, or non-numeric text, throws and is caught below.
                    if (arrVal.Length == 2)
                    {
                        strMonth = arrVal[0];
                        strDate = arrVal[1];
                        objRecurrence.DayOfMonth = Convert.ToInt32(strDate);
                    }
                    else
                    {
                        objRecurrence.DayOfMonth = Convert.ToInt32(strMD);
                    }
                }

                string[] arrSplitDates = null;
                if (strRepeatHow == "F")
                {
                    // RepeatFor is read (and must be a boxed Int32 or the cast throws), but the
                    // end date itself comes only from the date list.
                    iRepeatFor = (int)p_objDataRow["RepeatFor"];
                    switch (strRepeatForUnit)
                    {
                        // For "M" and "Y" the pattern ends on the last listed date; a null list
                        // throws on Split and is caught below, and other units set no end.
                        case "M":
                            arrSplitDates = str_dispRepeatDateList.Split(',');
                            objRecurrence.PatternEndDate = Convert.ToDateTime(arrSplitDates[arrSplitDates.Length - 1]);
                            break;
                        case "Y":
                            arrSplitDates = str_dispRepeatDateList.Split(',');
                            objRecurrence.PatternEndDate = Convert.ToDateTime(arrSplitDates[arrSplitDates.Length - 1]);
                            break;
                    }
                }
            }
            catch (Exception objExp)
            {
                m_objLogFile.Error("-------------"+m_strNSFName+"---------------");
                m_objLogFile.Error("NsfToPstConversion class -> createMonthlybyDate()[MD] : " + objExp.Message);
                m_objLogFile.Error(" Stack Strace : " + objExp.StackTrace);
            }
        }


        /// <summary>
        /// Builds a monthly "Nth weekday" pattern, such as the second Tuesday, from
        /// "instance.weekday" entries in RepeatAdjust, with an end date from the last listed repeat
        /// date when RepeatHow is "F".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createMonthlybyDay(ref RDORecurrencePattern objRecurrence, DataRow p_objDataRow, string str_dispRepeatDateList)
        {
            String strRepeatInterval = "";
            String strRepeatUnit = "";
            String strRepeatForUnit = "";
            String strRepeatHow = "";
            String strRepeatAdjust = "";

            int iRepeatFor = 0;
            int iDayDuration = 0;
            DateTime dtStartDateTime = DateTime.MinValue;
            DateTime dtEndDateTime = DateTime.MinValue;
            try
            {
                if (p_objDataRow["RepeatInterval"] != System.DBNull.Value)
                    strRepeatInterval = p_objDataRow["RepeatInterval"].ToString();
                else
                    m_objLogFile.Debug("RepeatInterval field is null.");
                if (p_objDataRow["RepeatUnit"] != System.DBNull.Value)
                    strRepeatUnit = p_objDataRow["RepeatUnit"].ToString();
                else
                    m_objLogFile.Debug("RepeatUnit field is null.");

                if (p_objDataRow["RepeatForUnit"] != System.DBNull.Value)
                    strRepeatForUnit = p_objDataRow["RepeatForUnit"].ToString();
                else
                    m_objLogFile.Debug("RepeatForUnit field is null.");

                if (p_objDataRow["RepeatHow"] != System.DBNull.Value)
                    strRepeatHow = p_objDataRow["RepeatHow"].ToString();
                else
                    m_objLogFile.Debug("RepeatHow field is null.");

                if (p_objDataRow["RepeatAdjust"] != System.DBNull.Value)
                    strRepeatAdjust = p_objDataRow["RepeatAdjust"].ToString();
                else
                    m_objLogFile.Debug("RepeatMPAdjust field [MP] is null.");
          

                dtStartDateTime = objRecurrence.StartTime;
                dtEndDateTime = objRecurrence.StartTime;

                int iInterval = 0;
                // Interval counts months, as in the by-date builder.
                objRecurrence.RecurrenceType = rdoRecurrenceType.olRecursMonthNth;
                if (!String.IsNullOrEmpty(strRepeatInterval))
                {
                    if (Convert.ToInt32(strRepeatInterval) != 0)
                    {
                        objRecurrence.Interval = Convert.ToInt32(strRepeatInterval);
                        iInterval = Convert.ToInt32(strRepeatInterval);
                        iInterval = iInterval * -1;
                    }
                    else
                    {
                        objRecurrence.Interval = 1;
                        iInterval = -1;
                    }
                }
                String strHowToRepeat = null, strAdjustment = null;
                String[] arrSplitHowAdjust = null;

                //3.1
                if (strRepeatAdjust != null && strRepeatAdjust != "")
                {
                    // Each entry overwrites Instance and DayOfWeekMask, so when RepeatAdjust has
                    // several entries the last non-empty one decides the pattern.
                    String[] arrSplitMonthWise = strRepeatAdjust.Split(';');
                    foreach (String strHowAdjust in arrSplitMonthWise)
                    {
                        if (strHowAdjust != "" && strHowAdjust != null)
                        {
                            // An entry must contain a '.'; without one, index 1 does not exist,
                            // the exception is caught below and later entries are not read.
                            arrSplitHowAdjust = strHowAdjust.Split('.');
                            strHowToRepeat = arrSplitHowAdjust[0];
                            strAdjustment = arrSplitHowAdjust[1];
                            if (!String.IsNullOrEmpty(strHowToRepeat))
                            {
                                // The part before the dot is the week instance within the month,
                                // e.g. "2.2" means the second occurrence of the weekday.
                                objRecurrence.Instance = Convert.ToInt32(strHowToRepeat);
                            }

                            // Multi-character weekday parts have every '0' removed, e.g. "03"
                            // becomes "3" and "00" becomes "" and then "0"; a one-character part
                            // is used as is.
                            if (strAdjustment.Length > 1)
                            {
                                strAdjustment = strAdjustment.Replace("0", "");
                                if (strAdjustment == "")
                                    strAdjustment = "0";
                            }

                            // Unlike the weekly builder, each key replaces the mask, so only one
                            // weekday is set.
                            switch (strAdjustment)
                            {
                                case "0":
                                    objRecurrence.DayOfWeekMask = DAY_MASK_SUNDAY;
                                    break;
                                case "1":
                                    objRecurrence.DayOfWeekMask = DAY_MASK_MONDAY;
                                    break;
                                case "2":
                                    objRecurrence.DayOfWeekMask = DAY_MASK_TUESDAY;
                                    break;
                                case "3":
                                    objRecurrence.DayOfWeekMask = DAY_MASK_WEDNESDAY;
                                    break;
                                case "4":
                                    objRecurrence.DayOfWeekMask = DAY_MASK_THURSDAY;
                                    break;
                                case "5":
                                    objRecurrence.DayOfWeekMask = DAY_MASK_FRIDAY;
                                    break;
                                case "6":
                                    objRecurrence.DayOfWeekMask = DAY_MASK_SATURDAY;
                                    break;
                            }
                        }

                    }
                }
                if (strRepeatHow == "F")
                {
                    // The cast requires a boxed Int32 in RepeatFor; the end date below still comes
                    // only from the date list.
                    iRepeatFor = (int)p_objDataRow["RepeatFor"];
                    iRepeatFor += 1;
               
                    switch (strRepeatForUnit)
                    {
                        // For "M" and "Y" the last comma-separated date becomes PatternEndDate; a
                        // null list throws on Split and is caught below.
                        case "M":
                            string[] arrPatDates = str_dispRepeatDateList.Split(',');
                            objRecurrence.PatternEndDate = Convert.ToDateTime(arrPatDates[arrPatDates.Length - 1]);
                            break;
                        case "Y":
                            string[] arrPatDates1 = str_dispRepeatDateList.Split(',');
                            objRecurrence.PatternEndDate = Convert.ToDateTime(arrPatDates1[arrPatDates1.Length - 1]);
                            break;
                    }
                }
            }
            catch (Exception objExp)
            {
                m_objLogFile.Error("-------------"+m_strNSFName+"---------------");
                m_objLogFile.Error("NsfToPstConversion class -> createMonthlybyDay()[MP] : " + objExp.Message);
                m_objLogFile.Error(" Stack Strace : " + objExp.StackTrace);
            }
        }


        /// <summary>
        /// Builds a yearly pattern from the interval alone, with an occurrence count when RepeatHow
        /// is "F" and RepeatForUnit is "Y"; no day or month is set here, so those stay as the
        /// pattern already had them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createYearly(ref RDORecurrencePattern objRecurrence, DataRow p_objDataRow)
        {
            String strRepeatInterval = "";
            String strRepeatUnit = "";
            String strRepeatForUnit = "";
            String strRepeatHow = "";

            int iRepeatFor = 0;
            DateTime dtStartDateTime = DateTime.MinValue;
            DateTime dtEndDateTime = DateTime.MinValue;
            try
            {
                if (p_objDataRow["RepeatInterval"] != System.DBNull.Value)
                    strRepeatInterval = p_objDataRow["RepeatInterval"].ToString();
                else
                    m_objLogFile.Debug("RepeatInterval field is null.");
                if (p_objDataRow["RepeatUnit"] != System.DBNull.Value)
                    strRepeatUnit = p_objDataRow["RepeatUnit"].ToString();
                else
                    m_objLogFile.Debug("RepeatUnit field is null.");

                if (p_objDataRow["RepeatForUnit"] != System.DBNull.Value)
                    strRepeatForUnit = p_objDataRow["RepeatForUnit"].ToString();
                else
                    m_objLogFile.Debug("RepeatForUnit field is null.");

                if (p_objDataRow["RepeatHow"] != System.DBNull.Value)
                    strRepeatHow = p_objDataRow["RepeatHow"].ToString();
                else
                    m_objLogFile.Debug("RepeatHow field is null.");

           


                dtStartDateTime = objRecurrence.StartTime;
                dtEndDateTime = objRecurrence.StartTime;

                objRecurrence.RecurrenceType = rdoRecurrenceType.olRecursYearly;
                // A zero interval becomes 1; a missing interval leaves the pattern's Interval as
                // it is.
                if (!String.IsNullOrEmpty(strRepeatInterval))
                {
                    if (Convert.ToInt32(strRepeatInterval) != 0)
                    {
                        objRecurrence.Interval = Convert.ToInt32(strRepeatInterval);
                    }
                    else
                    {
                        objRecurrence.Interval = 1;
                    }
                }



                if (strRepeatHow == "F")
                {
                    iRepeatFor = (int)p_objDataRow["RepeatFor"];

                    switch (strRepeatForUnit)
                    {
                        case "Y":
                            // E.g. RepeatFor 5 gives 5 yearly occurrences; zero or negative sets
                            // no count and so no end.
                            if (iRepeatFor > 0)
                            {
                                objRecurrence.Occurrences = iRepeatFor;
                            }
                            break;
                    }
                }
            }
            catch (Exception objExp)
            {
                m_objLogFile.Error("-------------"+m_strNSFName+"---------------");
                m_objLogFile.Error("NsfToPstConversion class -> createYearly() : " + objExp.Message);
                m_objLogFile.Error(" Stack Strace : " + objExp.StackTrace);
            }
        }


        /// <summary>
        /// Gives the whole-day gap from StartDate to EndDate through the out parameter, never less
        /// than 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void calculateDayDuration(DateTime StartDate, DateTime EndDate, out int DayDuration)
        {
            DayDuration = 0;

            try
            {
                TimeSpan objSpan = EndDate.Subtract(StartDate);
                // Convert.ToInt32 on a double rounds to the nearest whole number with ties to
                // even, e.g. 1.5 days gives 2 and 2.5 days gives 2.
                DayDuration = Convert.ToInt32(objSpan.TotalDays);

                // A zero or negative gap, such as an end before the start, is reported as 1, so
                // callers that subtract it always move the date by at least a day.
                if (!(DayDuration > 0))
                {
                    DayDuration = 1;
                }
            }
            catch (Exception objExp)
            {
                m_objLogFile.Error("NsfToPstConversion class -> calculateDayDuration() : " + objExp.Message);
                m_objLogFile.Error(" Stack Strace : " + objExp.StackTrace);

            }
        }
        /// <summary>
        /// Gives the minutes from StartDate to EndDate through the out parameter, and treats a
        /// negative result as running past midnight into the next day.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void calculateTimeDuration(DateTime StartDate, DateTime EndDate, out int Duration)
        {
            Duration = 0;

            try
            {
                TimeSpan objSpan = EndDate.Subtract(StartDate);
                Duration = Convert.ToInt32(objSpan.TotalMinutes);

                //To resolve -ve time issue
                if (Duration < 0)
                {
                    // The negative gap is wrapped into a 1440-minute day, e.g. a start at 23:00
                    // and an end at 01:00 on the same date gives -120 and then 1320.
                    Duration = Math.Abs(Duration);
                    Duration = 1440 - Duration;
                }
            }
            catch (Exception objExp)
            {
                m_objLogFile.Error("NsfToPstConversion class -> calculateTimeDuration() : " + objExp.Message);
                m_objLogFile.Error(" Stack Strace : " + objExp.StackTrace);

            }
        }
        /// <summary>
        /// Works out which weekdays occur in a comma-separated date list and returns them as
        /// distinct keys "0" (Sunday) to "6" (Saturday) in order of first appearance; DayDuration
        /// is always left at 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void calculateDayDuration(string str_dispRepeatDateList, out int DayDuration, out string[] arrWeekDays)
        {
            DayDuration = 0;
            arrWeekDays = null;
            System.Collections.ArrayList arrayDays = new System.Collections.ArrayList();
            DateTime StartDate = DateTime.MinValue ;
            DateTime EndDate = DateTime.MinValue ;
            String[] strArrEndDate;
            String arrNumber="";
            try
            {
                // Entries are not trimmed or checked, so an empty entry from a trailing comma
                // fails to parse and ends the method through the catch.
                strArrEndDate = str_dispRepeatDateList.Split(',');
                foreach (String obj in strArrEndDate)
                {
                       // DateTime.Parse uses the current culture; if it fails, arrWeekDays keeps
                       // its null value, which the weekly builder then replaces with an empty
                       // array.
                       StartDate=DateTime.Parse(obj.ToString());
                        // The keys match DayOfWeek's numeric values and the keys read by the mask
                        // switches; the Contains check keeps each weekday once, e.g. dates on a
                        // Monday, a Wednesday and another Monday give "1" and "3".
                        switch (StartDate.DayOfWeek)
                        {
                            case DayOfWeek.Sunday:
                                arrNumber = "0";
                                if(!arrayDays.Contains(arrNumber))
                                arrayDays.Add(arrNumber);
                                break;
                            case DayOfWeek.Monday:
                                arrNumber = "1";
                                if(!arrayDays.Contains(arrNumber))
                                arrayDays.Add(arrNumber);
                                break;
                            case DayOfWeek.Tuesday:
                                arrNumber = "2";
                                if(!arrayDays.Contains(arrNumber))
                                arrayDays.Add(arrNumber);
                                break;
                            case DayOfWeek.Wednesday:
                                arrNumber = "3";
                                if(!arrayDays.Contains(arrNumber))
                                arrayDays.Add(arrNumber);
                                break;
                            case DayOfWeek.Thursday:
                                arrNumber = "4";
                                if(!arrayDays.Contains(arrNumber))
                                arrayDays.Add(arrNumber);
                                break;
                            case DayOfWeek.Friday:
                                arrNumber = "5";
                                if(!arrayDays.Contains(arrNumber))
                                arrayDays.Add(arrNumber);
                                break;
                            case DayOfWeek.Saturday:
                                arrNumber = "6";
                                if(!arrayDays.Contains(arrNumber))
                                arrayDays.Add(arrNumber);
                                break;
                        }

                }
                // The keys are joined with ';' and split again to get a string array; an empty
                // ArrayList would give an array holding one empty string.
                String strVal1 = "";
                for (int i = 0; i < arrayDays.Count; i++)
                {
                    String str1 = arrayDays[i].ToString();
                    strVal1 = strVal1 + str1 + ";";
                }
                strVal1 = strVal1.TrimEnd(';');
                arrWeekDays = strVal1.Split(';');
            }
            catch (Exception objExp)
            {
                m_objLogFile.Error("NsfToPstConversion class -> calculateDayDuration() : " + objExp.Message);
                m_objLogFile.Error(" Stack Strace : " + objExp.StackTrace);

            }
        }
        /// <summary>
        /// Finds or creates a contacts-type folder in the destination PST and leaves it in
        /// m_objDestFolder for later code in the class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createContactTypeFolders(int p_iParentId, string p_strFolderName, string p_strFolderPath)
        {
            try
            {
                
                String strFolderName = p_strFolderName;
                // createFolders is tried first with the folder name under the IPM root; only a
                // null result leads to the creation steps below.
                m_objDestFolder = createFolders(m_objDestPstStore.IPMRootFolder, strFolderName, (int)rdoDefaultFolders.olFolderContacts);
                if (m_objDestFolder == null)
                {
                    // A parent ID of 0 adds the folder directly under the IPM root; a negative ID
                    // creates nothing and leaves m_objDestFolder null.
                    if (p_iParentId == 0)
                    {
                        m_objDestFolder = m_objDestPstStore.IPMRootFolder.Folders.Add(strFolderName, (int)rdoDefaultFolders.olFolderContacts);
                    }
                    else if (p_iParentId > 0)
                    {
                        //Create contact type folders incompleted for folder of other than ipm_subtree
                        String strFolderPath = null;
                        m_objParentFolder = null;

                        strFolderPath = p_strFolderPath;
                        // For a nested folder the full path is handed to createFolders;
                        // m_objParentFolder was reset to null just before.
                        m_objDestFolder = createFolders(m_objDestPstStore.IPMRootFolder, strFolderPath, (int)rdoDefaultFolders.olFolderContacts);
                    }
                }
            }
            catch (Exception excep)
            {

                m_objLogFile.Error("NsfToPstConversion class -> createContactTypeFolders() :  On " + excep.StackTrace + excep.Message);
            }


        }
        #endregion

        /// <summary>
        /// Returns the address part of an ID written as "Name &lt;id&gt;", or the input unchanged
        /// when it is null, empty or lacks either angle bracket.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string  getFormattedID(string emailID)
        {
            try
            {
                if (emailID != "" && emailID != null)
                {
                    // The text after the first '<' is kept and trailing '>' characters are
                    // trimmed, e.g. "Name <id>" gives "id"; anything after the '>' stays in the
                    // result.
                    if (emailID.Contains("<") && emailID.Contains(">"))
                    {
                        int startPos = emailID.IndexOf("<");
                        emailID = emailID.Substring(startPos + 1);
                        emailID = emailID.TrimEnd('>');
                    }
                }
            }
            catch (Exception _excp)
            {
                m_objLogFile.Error("NSFUtil -> getFormattedID ->" + _excp.Message + _excp.StackTrace);
            }
            // On an exception the value as changed up to that point is returned rather than an
            // error.
            return emailID;
        }
    }
}
