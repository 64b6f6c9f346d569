/*
 * Turns one Domino calendar document into a row of the shared CalendarTable. addCalendarTableData
 * acts only on documents whose Form is Appointment. It reads each item through GetItemValue, keeps
 * the first value of most items as text, and joins the category and attendee lists into
 * comma-separated strings. It converts the repeat and start/end items to DateTime, falling back to
 * DateTime.MinValue, and calls getAttachment before building the row. With the export filter's
 * calendar date filter on, StartDate decides between adding the row and calling
 * AddBlankCalendarTable; any exception is logged through m_objLogFile and swallowed.
 */
namespace PrinoVex.MailMigration
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Windows.Forms;
    using log4net;

    internal partial class BulkNSFClass
    {
        /// <summary>
        /// Reads one calendar document and appends at most one row to CalendarTable; documents
        /// whose Form is not Appointment are passed over without any change. NoInlining keeps the
        /// method as its own stack frame, so it appears by name in the stack trace the catch block
        /// logs. docCalendarDoc is passed by ref but is only read here. Every GetItemValue call
        /// fetches the item from the document again, and each result is cast straight to object[],
        /// so a result of any other shape throws and ends in the catch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addCalendarTableData(Domino.NotesView calendarView, ref Domino.NotesDocument docCalendarDoc, string attachmentPath)
        {
            // One try covers the whole body, so a failed index, cast or number conversion on any
            // single item drops the entire document. Because Rows.Add is the last step, such a
            // failure never leaves a half-filled row behind.
            try
            {
                // Only the first value of Form is compared, and the comparison is an ordinal,
                // case-sensitive string test, so appointment in lower case is skipped. An empty
                // Form array makes the [0] index throw, which the catch logs.
                if (((object[])docCalendarDoc.GetItemValue("Form"))[0].ToString() == "Appointment")
                {
                    // Pattern used for most items below: take index [0] of the value array, then
                    // apply 'as string'. A text item contributes only its first value, and a
                    // number or date item gives null instead of throwing. An item whose value
                    // array is empty throws IndexOutOfRangeException, and the whole document is
                    // then logged and skipped.
                    string strBody = ((object[])docCalendarDoc.GetItemValue("Body"))[0] as string;
                    // The body format column gets this fixed label whatever kind of Body item the
                    // document holds.
                    string strBodyFormat = "Plain Text";
                    string inviteeName = ((object[])docCalendarDoc.GetItemValue("AltChair"))[0] as string;
                    string appointmentType = ((object[])docCalendarDoc.GetItemValue("AppointmentType"))[0] as string;
                    string apptUNID = ((object[])docCalendarDoc.GetItemValue("ApptUNID"))[0] as string;
                    string bookFreeTime = ((object[])docCalendarDoc.GetItemValue("BookFreeTime"))[0] as string;
                    string broadcast = ((object[])docCalendarDoc.GetItemValue("Broadcast"))[0] as string;
                    // This reads AltChair again, the same item as inviteeName above, so the chair
                    // and invitee columns always carry the same value; chair1 below is the one
                    // taken from the Chair item.
                    string chair = ((object[])docCalendarDoc.GetItemValue("AltChair"))[0] as string;
                    // categories ends as one of three results. It is the non-empty values joined
                    // with commas, or an empty string when none remain or the item has no values.
                    // It is null when the first value is not a string.
                    string categories = null;
                    string temp = null;
                    string temp1 = null;
                    // This Length check guards the [0] reads below, so an item with no values
                    // gives an empty string here rather than an exception.
                    if (((object[])docCalendarDoc.GetItemValue("Categories")).Length > 0)
                    {
                        temp = ((object[])docCalendarDoc.GetItemValue("Categories"))[0] as string;
                        // The join runs only when the first value is a string, including an empty
                        // one. If 'as string' gave null because the first value is of another
                        // type, the else branch stores that null.
                        if (temp != null)
                        {
                            int i = 0;
                            // The loop re-reads the whole item from the document for every bound
                            // test and every element. Counting the two reads above, a list of n
                            // values costs 2n + 3 GetItemValue calls; for 4 values that is 11.
                            while (i < ((object[])docCalendarDoc.GetItemValue("Categories")).Length)
                            {
                                temp1 = ((object[])docCalendarDoc.GetItemValue("Categories"))[i] as string;
                                // Null and empty values are skipped, and each kept value is
                                // followed by a comma. Values Work, an empty string and Travel
                                // therefore build Work,Travel, before the trim below.
                                if ((temp1 != null) && (temp1 != ""))
                                {
                                    categories = categories + temp1 + ",";
                                }
                                i++;
                            }
                            // A null or empty result means every value was null or empty. The join
                            // variable starts as null, so this check is what keeps Remove from
                            // running on a null reference.
                            if ((categories != null) && (categories != ""))
                            {
                                // Drops the one trailing comma the loop always leaves, turning
                                // Work,Travel, into Work,Travel.
                                categories = categories.Remove(categories.Length - 1);
                            }
                            else
                            {
                                categories = "";
                            }
                        }
                        else
                        {
                            // This branch is reached only when the first value is not a string, so
                            // the re-read gives null again and categories ends as null rather than
                            // empty.
                            categories = ((object[])docCalendarDoc.GetItemValue("Categories"))[0] as string;
                        }
                    }
                    else
                    {
                        categories = "";
                    }
                    // chair1 is the only value taken from the Chair item itself; the chair
                    // variable above holds AltChair.
                    string chair1 = ((object[])docCalendarDoc.GetItemValue("Chair"))[0] as string;
                    string subject = ((object[])docCalendarDoc.GetItemValue("Subject"))[0] as string;
                    string conferenceCallInfo = ((object[])docCalendarDoc.GetItemValue("ConferenceCallInfo"))[0] as string;
                    string dispAlarms = ((object[])docCalendarDoc.GetItemValue("dispAlarms"))[0] as string;
                    string dispAlarmsRd = ((object[])docCalendarDoc.GetItemValue("dispAlarmsRd"))[0] as string;
                    // Unlike its neighbours, this line uses a direct (string) cast. A null first
                    // value still gives null, but a number, date or DBNull value throws
                    // InvalidCastException and sends the whole document to the catch.
                    string dispAppointmentType = (string)((object[])docCalendarDoc.GetItemValue("dispAppointmentType"))[0];
                    string dispBodyDocLink = ((object[])docCalendarDoc.GetItemValue("dispBodyDocLink"))[0] as string;
                    string dispDuplicateEntry = ((object[])docCalendarDoc.GetItemValue("dispDuplicateEntry"))[0] as string;
                    string dispDuration = ((object[])docCalendarDoc.GetItemValue("DispDuration"))[0] as string;
                    string dispDuration_1 = ((object[])docCalendarDoc.GetItemValue("dispDuration_1"))[0] as string;
                    string dispMeetingPassword = ((object[])docCalendarDoc.GetItemValue("dispMeetingPassword"))[0] as string;
                    string dispMeetingPassword_1 = ((object[])docCalendarDoc.GetItemValue("dispMeetingPassword_1"))[0] as string;
                    string dispReadRepeatDateList = ((object[])docCalendarDoc.GetItemValue("dispReadRepeatDateList"))[0] as string;
                    string dispRepeatAdjust = ((object[])docCalendarDoc.GetItemValue("dispRepeatAdjust"))[0] as string;
                    string dispRepeatDateList = ((object[])docCalendarDoc.GetItemValue("dispRepeatDateList"))[0] as string;
                    string dispRepeateDates = ((object[])docCalendarDoc.GetItemValue("dispRepeateDates"))[0] as string;
                    string dispRepeateText = ((object[])docCalendarDoc.GetItemValue("dispRepeateText"))[0] as string;
                    string dispRestrictAttendence = ((object[])docCalendarDoc.GetItemValue("dispRestrictAttendence"))[0] as string;
                    string encrypt = ((object[])docCalendarDoc.GetItemValue("Encrypt"))[0] as string;
                    string endTimeZone = ((object[])docCalendarDoc.GetItemValue("EndTimeZone"))[0] as string;
                    string enterBlindCopyTo = ((object[])docCalendarDoc.GetItemValue("EnterBlindCopyTo"))[0] as string;
                    string enterCopyTo = ((object[])docCalendarDoc.GetItemValue("EnterCopyTo"))[0] as string;
                    string enterSendTo = ((object[])docCalendarDoc.GetItemValue("EnterSendTo"))[0] as string;
                    string excludeFromView = ((object[])docCalendarDoc.GetItemValue("ExcludeFromView"))[0] as string;
                    // The guard above compared Form's first value with Appointment, so for a text
                    // Form item this column holds Appointment in every row written.
                    string form = ((object[])docCalendarDoc.GetItemValue("Form"))[0] as string;
                    string from = ((object[])docCalendarDoc.GetItemValue("From"))[0] as string;
                    string iSBroadcast = ((object[])docCalendarDoc.GetItemValue("ISBroadcast"))[0] as string;
                    string languagePreference = ((object[])docCalendarDoc.GetItemValue("LanguagePreference"))[0] as string;
                    string localTimeZone = ((object[])docCalendarDoc.GetItemValue("LocalTimeZone"))[0] as string;
                    string logo = ((object[])docCalendarDoc.GetItemValue("Logo"))[0] as string;
                    string mailOptions = ((object[])docCalendarDoc.GetItemValue("MailOptions"))[0] as string;
                    string namePreference = ((object[])docCalendarDoc.GetItemValue("NamePreference"))[0] as string;
                    string notes = ((object[])docCalendarDoc.GetItemValue("Notes"))[0] as string;
                    string onlineLocation = ((object[])docCalendarDoc.GetItemValue("OnlineLocation"))[0] as string;
                    string onlineMeeting = ((object[])docCalendarDoc.GetItemValue("OnlineMeeting"))[0] as string;
                    string onlinePlace = ((object[])docCalendarDoc.GetItemValue("OnlinePlace"))[0] as string;
                    string orgConfidential = ((object[])docCalendarDoc.GetItemValue("OrgConfidential"))[0] as string;
                    string orgTable = ((object[])docCalendarDoc.GetItemValue("OrgTable"))[0] as string;
                    string preventDelegate = ((object[])docCalendarDoc.GetItemValue("PreventDelegate"))[0] as string;
                    string principal = ((object[])docCalendarDoc.GetItemValue("Principal"))[0] as string;
                    string r5track = ((object[])docCalendarDoc.GetItemValue("R5track"))[0] as string;
                    string readOnlineLocation = ((object[])docCalendarDoc.GetItemValue("ReadOnlineLocation"))[0] as string;
                    string resources = ((object[])docCalendarDoc.GetItemValue("Resources"))[0] as string;
                    string returnReceipt = ((object[])docCalendarDoc.GetItemValue("ReturnReceipt"))[0] as string;
                    string roomToReserve = ((object[])docCalendarDoc.GetItemValue("RoomToReserve"))[0] as string;
                    string saveOptions = ((object[])docCalendarDoc.GetItemValue("SaveOptions"))[0] as string;
                    string schedulerSwitcher = ((object[])docCalendarDoc.GetItemValue("SchedulerSwitcher"))[0] as string;
                    string sign = ((object[])docCalendarDoc.GetItemValue("Sign"))[0] as string;
                    string startTimeZone = ((object[])docCalendarDoc.GetItemValue("StartTimeZone"))[0] as string;
                    string clientSupportsAltName = ((object[])docCalendarDoc.GetItemValue("ClientSupportsAltName"))[0] as string;
                    string tmpAdditionalInviteeButton = ((object[])docCalendarDoc.GetItemValue("tmpAdditionalInviteeButton"))[0] as string;
                    string tmpAdditionalRoomsButton = ((object[])docCalendarDoc.GetItemValue("tmpAdditionalRoomsButton"))[0] as string;
                    string tmpAppointmentType = ((object[])docCalendarDoc.GetItemValue("tmpAppointmentType"))[0] as string;
                    string tmpBroadcast = ((object[])docCalendarDoc.GetItemValue("tmpBroadcast"))[0] as string;
                    string tmpChair = ((object[])docCalendarDoc.GetItemValue("tmpChair"))[0] as string;
                    string tmpConfCallInfo = ((object[])docCalendarDoc.GetItemValue("tmpConfCallInfo"))[0] as string;
                    string tmpDefDuration = ((object[])docCalendarDoc.GetItemValue("tmpDefDuration"))[0] as string;
                    string tmpDelegee = ((object[])docCalendarDoc.GetItemValue("tmpDelegee"))[0] as string;
                    string tmpDuration = ((object[])docCalendarDoc.GetItemValue("tmpDuration"))[0] as string;
                    string tmpEndDate1 = ((object[])docCalendarDoc.GetItemValue("tmpEndDate1"))[0] as string;
                    string tmpEndDateTZText = ((object[])docCalendarDoc.GetItemValue("tmpEndDateTZText"))[0] as string;
                    string tmpEndTime1 = ((object[])docCalendarDoc.GetItemValue("tmpEndTime1"))[0] as string;
                    string tmpEndTimeTZTText = ((object[])docCalendarDoc.GetItemValue("tmpEndTimeTZTText"))[0] as string;
                    string tmpEndTime_Local = ((object[])docCalendarDoc.GetItemValue("tmpEndTime_Local"))[0] as string;
                    string tmpEventLabel = ((object[])docCalendarDoc.GetItemValue("tmpEventLabel"))[0] as string;
                    string tmpFYIAttendees = ((object[])docCalendarDoc.GetItemValue("tmpFYIAttendees"))[0] as string;
                    string tmpHideTimeZone = ((object[])docCalendarDoc.GetItemValue("tmpHideTimeZone"))[0] as string;
                    string tmpICALCompatibilityMode = ((object[])docCalendarDoc.GetItemValue("tmpICALCompatibilityMode"))[0] as string;
                    string tmpInviteeName = ((object[])docCalendarDoc.GetItemValue("tmpInviteeName"))[0] as string;
                    string tmpLocation = ((object[])docCalendarDoc.GetItemValue("tmpLocation"))[0] as string;
                    string tmpLocationOnly = ((object[])docCalendarDoc.GetItemValue("tmpLocationOnly"))[0] as string;
                    string tmpLongDayNames = ((object[])docCalendarDoc.GetItemValue("tmpLongDayNames"))[0] as string;
                    string tmpMonthsNames = ((object[])docCalendarDoc.GetItemValue("tmpMonthsNames"))[0] as string;
                    string tmpNoActionBar = ((object[])docCalendarDoc.GetItemValue("tmpNoActionBar"))[0] as string;
                    string tmpOEMClient = ((object[])docCalendarDoc.GetItemValue("tmpOEMClient"))[0] as string;
                    string tmpOptionalAttendees = ((object[])docCalendarDoc.GetItemValue("tmpOptionalAttendees"))[0] as string;
                    string tmpOwner = ((object[])docCalendarDoc.GetItemValue("tmpOwner"))[0] as string;
                    string tmpOwnerHW = ((object[])docCalendarDoc.GetItemValue("tmpOwnerHW"))[0] as string;
                    string tmpParticipantHW = ((object[])docCalendarDoc.GetItemValue("tmpParticipantHW"))[0] as string;
                    string tmpReadCategories = ((object[])docCalendarDoc.GetItemValue("tmpReadCategories"))[0] as string;
                    // tmpReadFYIAttendees, tmpReadOptionalAttendees and tmpReadRequiredAttendees
                    // are built exactly as categories is. Each becomes the non-empty values joined
                    // with commas, or empty text when none remain or the item has no values. Each
                    // is null when the first value is not a string.
                    string tmpReadFYIAttendees = null;
                    string temp2 = null;
                    string temp3 = null;
                    if (((object[])docCalendarDoc.GetItemValue("tmpReadFYIAttendees")).Length > 0)
                    {
                        temp2 = ((object[])docCalendarDoc.GetItemValue("tmpReadFYIAttendees"))[0] as string;
                        if (temp2 != null)
                        {
                            int i = 0;
                            // As with categories, the item is fetched from the document again for
                            // each loop test and each element read.
                            while (i < ((object[])docCalendarDoc.GetItemValue("tmpReadFYIAttendees")).Length)
                            {
                                temp3 = ((object[])docCalendarDoc.GetItemValue("tmpReadFYIAttendees"))[i] as string;
                                if ((temp3 != null) && (temp3 != ""))
                                {
                                    // Values A, null and B build A,B, here, which the trim below
                                    // turns into A,B.
                                    tmpReadFYIAttendees = tmpReadFYIAttendees + temp3 + ",";
                                }
                                i++;
                            }
                            if ((tmpReadFYIAttendees != null) && (tmpReadFYIAttendees != ""))
                            {
                                tmpReadFYIAttendees = tmpReadFYIAttendees.Remove(tmpReadFYIAttendees.Length - 1);
                            }
                            else
                            {
                                tmpReadFYIAttendees = "";
                            }
                        }
                        else
                        {
                            // This is reached only when the first value is not a string, so the
                            // re-read gives null and that null goes into the row.
                            tmpReadFYIAttendees = ((object[])docCalendarDoc.GetItemValue("tmpReadFYIAttendees"))[0] as string;
                        }
                    }
                    else
                    {
                        tmpReadFYIAttendees = "";
                    }
                    // Optional attendees use the same join, and the length check again makes an
                    // item with no values give an empty string instead of throwing.
                    string tmpReadOptionalAttendees = null;
                    string temp4 = null;
                    string temp5 = null;
                    if (((object[])docCalendarDoc.GetItemValue("tmpReadOptionalAttendees")).Length > 0)
                    {
                        temp4 = ((object[])docCalendarDoc.GetItemValue("tmpReadOptionalAttendees"))[0] as string;
                        if (temp4 != null)
                        {
                            int i = 0;
                            while (i < ((object[])docCalendarDoc.GetItemValue("tmpReadOptionalAttendees")).Length)
                            {
                                temp5 = ((object[])docCalendarDoc.GetItemValue("tmpReadOptionalAttendees"))[i] as string;
                                if ((temp5 != null) && (temp5 != ""))
                                {
                                    tmpReadOptionalAttendees = tmpReadOptionalAttendees + temp5 + ",";
                                }
                                i++;
                            }
                            if ((tmpReadOptionalAttendees != null) && (tmpReadOptionalAttendees != ""))
                            {
                                tmpReadOptionalAttendees = tmpReadOptionalAttendees.Remove(tmpReadOptionalAttendees.Length - 1);
                            }
                            else
                            {
                                tmpReadOptionalAttendees = "";
                            }
                        }
                        else
                        {
                            tmpReadOptionalAttendees = ((object[])docCalendarDoc.GetItemValue("tmpReadOptionalAttendees"))[0] as string;
                        }
                    }
                    else
                    {
                        tmpReadOptionalAttendees = "";
                    }
                    // Required attendees use the same join. A list whose values are all empty
                    // strings ends as an empty string, not null, because the else at the end of
                    // the inner branch replaces the null accumulator.
                    string tmpReadRequiredAttendees = null;
                    string temp6 = null;
                    string temp7 = null;
                    if (((object[])docCalendarDoc.GetItemValue("tmpReadRequiredAttendees")).Length > 0)
                    {
                        temp6 = ((object[])docCalendarDoc.GetItemValue("tmpReadRequiredAttendees"))[0] as string;
                        if (temp6 != null)
                        {
                            int i = 0;
                            while (i < ((object[])docCalendarDoc.GetItemValue("tmpReadRequiredAttendees")).Length)
                            {
                                temp7 = ((object[])docCalendarDoc.GetItemValue("tmpReadRequiredAttendees"))[i] as string;
                                if ((temp7 != null) && (temp7 != ""))
                                {
                                    tmpReadRequiredAttendees = tmpReadRequiredAttendees + temp7 + ",";
                                }
                                i++;
                            }
                            if ((tmpReadRequiredAttendees != null) && (tmpReadRequiredAttendees != ""))
                            {
                                tmpReadRequiredAttendees = tmpReadRequiredAttendees.Remove(tmpReadRequiredAttendees.Length - 1);
                            }
                            else
                            {
                                tmpReadRequiredAttendees = "";
                            }
                        }
                        else
                        {
                            tmpReadRequiredAttendees = ((object[])docCalendarDoc.GetItemValue("tmpReadRequiredAttendees"))[0] as string;
                        }
                    }
                    else
                    {
                        tmpReadRequiredAttendees = "";
                    }
                    // The single-value pattern resumes here, so any values after the first in
                    // these items, the address items included, are not carried into the row.
                    string tmpReadResources = ((object[])docCalendarDoc.GetItemValue("tmpReadResources"))[0] as string;
                    string tmpRepeatConflictDates = ((object[])docCalendarDoc.GetItemValue("tmpRepeatConflictDates"))[0] as string;
                    string tmpRepeatsText = ((object[])docCalendarDoc.GetItemValue("tmpRepeatsText"))[0] as string;
                    string tmpRequiredAttendees = ((object[])docCalendarDoc.GetItemValue("tmpRequiredAttendees"))[0] as string;
                    string tmpResources = ((object[])docCalendarDoc.GetItemValue("tmpResources"))[0] as string;
                    string tmpRID = ((object[])docCalendarDoc.GetItemValue("tmpRID"))[0] as string;
                    string tmpRIMDMP = ((object[])docCalendarDoc.GetItemValue("tmpRIMDMP"))[0] as string;
                    string tmpRIW = ((object[])docCalendarDoc.GetItemValue("tmpRIW"))[0] as string;
                    string tmpRIY = ((object[])docCalendarDoc.GetItemValue("tmpRIY"))[0] as string;
                    string tmpRoom = ((object[])docCalendarDoc.GetItemValue("tmpRoom"))[0] as string;
                    string tmpRoom1 = ((object[])docCalendarDoc.GetItemValue("tmpRoom1"))[0] as string;
                    string tmpRooms = ((object[])docCalendarDoc.GetItemValue("tmpRooms"))[0] as string;
                    string tmpRW = ((object[])docCalendarDoc.GetItemValue("tmpRW"))[0] as string;
                    string tmpScheduleSwitch = ((object[])docCalendarDoc.GetItemValue("tmpScheduleSwitch"))[0] as string;
                    string tmpSentBy = ((object[])docCalendarDoc.GetItemValue("tmpSentBy"))[0] as string;
                    string tmpSeperator = ((object[])docCalendarDoc.GetItemValue("tmpSeperator"))[0] as string;
                    string tmpShortDayNames = ((object[])docCalendarDoc.GetItemValue("tmpShortDayNames"))[0] as string;
                    string tmpStartDate1 = ((object[])docCalendarDoc.GetItemValue("tmpStartDate1"))[0] as string;
                    string tmpStartDateTZTText = ((object[])docCalendarDoc.GetItemValue("tmpStartDateTZTText"))[0] as string;
                    string tmpStartTime1 = ((object[])docCalendarDoc.GetItemValue("tmpStartTime1"))[0] as string;
                    string tmpStartTimeTZTText = ((object[])docCalendarDoc.GetItemValue("tmpStartTimeTZTText"))[0] as string;
                    string tmpStartTime_Local = ((object[])docCalendarDoc.GetItemValue("tmpStartTime_Local"))[0] as string;
                    string tmpSubEncrypt = ((object[])docCalendarDoc.GetItemValue("tmpSubEncrypt"))[0] as string;
                    string tmpSubSign = ((object[])docCalendarDoc.GetItemValue("tmpSubSign"))[0] as string;
                    string tmpTopicEdit = ((object[])docCalendarDoc.GetItemValue("tmpTopicEdit"))[0] as string;
                    string tmpTopicRead = ((object[])docCalendarDoc.GetItemValue("tmpTopicRead"))[0] as string;
                    string tmpTZText = ((object[])docCalendarDoc.GetItemValue("tmpTZText"))[0] as string;
                    string tmpWhichList = ((object[])docCalendarDoc.GetItemValue("tmpWhichList"))[0] as string;
                    string webDateTimeInit = ((object[])docCalendarDoc.GetItemValue("WebDateTimeInit"))[0] as string;
                    string whiteBoardContent = ((object[])docCalendarDoc.GetItemValue("WhiteBoardContent"))[0] as string;
                    string audioVideoFlags = ((object[])docCalendarDoc.GetItemValue("AudioVideoFlags"))[0] as string;
                    string blindCopyTo = ((object[])docCalendarDoc.GetItemValue("BlindCopyTo"))[0] as string;
                    string copyTo = ((object[])docCalendarDoc.GetItemValue("CopyTo"))[0] as string;
                    string deliveryReport = ((object[])docCalendarDoc.GetItemValue("DeliveryReport"))[0] as string;
                    string dispRepeateDateList = ((object[])docCalendarDoc.GetItemValue("dispRepeateDateList"))[0] as string;
                    // dispNum and txtNum are also read with 'as string'. If these items hold
                    // numbers, their columns get null rather than the number.
                    string dispNum = ((object[])docCalendarDoc.GetItemValue("dispNum"))[0] as string;
                    string iNetBlindCopyTo = ((object[])docCalendarDoc.GetItemValue("INetBlindCopyTo"))[0] as string;
                    string iNetCopyTo = ((object[])docCalendarDoc.GetItemValue("INetCopyTo"))[0] as string;
                    string iNetSendTo = ((object[])docCalendarDoc.GetItemValue("INetSendTo"))[0] as string;
                    string isExternal = ((object[])docCalendarDoc.GetItemValue("IsExternal"))[0] as string;
                    string meetingPassword = ((object[])docCalendarDoc.GetItemValue("MeetingPassword"))[0] as string;
                    string meetingType = ((object[])docCalendarDoc.GetItemValue("MeetingType"))[0] as string;
                    string moderator = ((object[])docCalendarDoc.GetItemValue("Moderator"))[0] as string;
                    string onlinePlaceToReserve = ((object[])docCalendarDoc.GetItemValue("OnlinePlaceToReserve"))[0] as string;
                    string orgRepeat = ((object[])docCalendarDoc.GetItemValue("OrgRepeat"))[0] as string;
                    string presenters = ((object[])docCalendarDoc.GetItemValue("Presenters"))[0] as string;
                    string repeatForUnit = ((object[])docCalendarDoc.GetItemValue("RepeatForUnit"))[0] as string;
                    string repeatHow = ((object[])docCalendarDoc.GetItemValue("RepeatHow"))[0] as string;
                    string repeatInterval = ((object[])docCalendarDoc.GetItemValue("RepeatInterval"))[0] as string;
                    string repeats = ((object[])docCalendarDoc.GetItemValue("Repeats"))[0] as string;
                    string repeatUnit = ((object[])docCalendarDoc.GetItemValue("RepeatUnit"))[0] as string;
                    string repeatWeekends = ((object[])docCalendarDoc.GetItemValue("RepeatWeekends"))[0] as string;
                    string restrictAttendence = ((object[])docCalendarDoc.GetItemValue("RestrictAttendence"))[0] as string;
                    string rR2 = ((object[])docCalendarDoc.GetItemValue("RR2"))[0] as string;
                    string sametimeType = ((object[])docCalendarDoc.GetItemValue("SametimeType"))[0] as string;
                    string sendTo = ((object[])docCalendarDoc.GetItemValue("SendTo"))[0] as string;
                    string sTPermissions = ((object[])docCalendarDoc.GetItemValue("STPermissions"))[0] as string;
                    string sTPermPresent = ((object[])docCalendarDoc.GetItemValue("STPermPresent"))[0] as string;
                    string sTRecordMeeting = ((object[])docCalendarDoc.GetItemValue("STRecordMeeting"))[0] as string;
                    string tmpappttype = ((object[])docCalendarDoc.GetItemValue("tmpappttype"))[0] as string;
                    string txtNum = ((object[])docCalendarDoc.GetItemValue("txtNum"))[0] as string;
                    string xMtg = ((object[])docCalendarDoc.GetItemValue("xMtg"))[0] as string;
                    string xToDo = ((object[])docCalendarDoc.GetItemValue("xToDo"))[0] as string;
                    string location = ((object[])docCalendarDoc.GetItemValue("Location"))[0] as string;
                    string PreventCounter = ((object[])docCalendarDoc.GetItemValue("PreventCounter"))[0] as string;
                    string UpdateSeq = ((object[])docCalendarDoc.GetItemValue("UpdateSeq"))[0] as string;
                    // All eight dates start as default(DateTime), which equals DateTime.MinValue.
                    // An item whose first value is DBNull therefore leaves its column at MinValue,
                    // the same value that every fallback branch below assigns.
                    DateTime endDate = new DateTime();
                    DateTime endDateTime = new DateTime();
                    DateTime startDate = new DateTime();
                    DateTime startDateTime = new DateTime();
                    DateTime startTime = new DateTime();
                    DateTime endTime = new DateTime();
                    DateTime untilDay = new DateTime();
                    DateTime startDay = new DateTime();
                    // untilDay comes from RepeatUntil. When the first value's text is non-empty,
                    // it is cast to DateTime; that cast throws InvalidCastException for any value
                    // that is not a DateTime, such as text, and the document goes to the catch.
                    // Empty text gives MinValue. A null first value is not DBNull, so the ToString
                    // call on it throws NullReferenceException.
                    if (((object[])docCalendarDoc.GetItemValue("RepeatUntil"))[0] != DBNull.Value)
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("RepeatUntil"))[0].ToString()))
                        {
                            untilDay = (DateTime)((object[])docCalendarDoc.GetItemValue("RepeatUntil"))[0];
                        }
                        else if (((object[])docCalendarDoc.GetItemValue("RepeatUntil"))[0].ToString() == null)
                        {
                            // This branch and the else below assign the same value, so which of
                            // them runs does not change the result.
                            untilDay = DateTime.MinValue;
                        }
                        else
                        {
                            untilDay = DateTime.MinValue;
                        }
                    }
                    // startDay comes from RepeatStartDate by the same rules as untilDay: a
                    // DateTime when the text is non-empty, otherwise MinValue.
                    if (((object[])docCalendarDoc.GetItemValue("RepeatStartDate"))[0] != DBNull.Value)
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("RepeatStartDate"))[0].ToString()))
                        {
                            startDay = (DateTime)((object[])docCalendarDoc.GetItemValue("RepeatStartDate"))[0];
                        }
                        else if (((object[])docCalendarDoc.GetItemValue("RepeatStartDate"))[0].ToString() == null)
                        {
                            startDay = DateTime.MinValue;
                        }
                        else
                        {
                            startDay = DateTime.MinValue;
                        }
                    }
                    // EndDate, EndDateTime, StartDate and STARTDATETIME follow the same shape
                    // without the extra null branch. Each gives a DateTime when the text is
                    // non-empty, MinValue when it is empty, and stays at the default when the
                    // value is DBNull.
                    if (((object[])docCalendarDoc.GetItemValue("EndDate"))[0] != DBNull.Value)
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("EndDate"))[0].ToString()))
                        {
                            endDate = (DateTime)((object[])docCalendarDoc.GetItemValue("EndDate"))[0];
                        }
                        else
                        {
                            endDate = DateTime.MinValue;
                        }
                    }
                    if (((object[])docCalendarDoc.GetItemValue("EndDateTime"))[0] != DBNull.Value)
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("EndDateTime"))[0].ToString()))
                        {
                            endDateTime = (DateTime)((object[])docCalendarDoc.GetItemValue("EndDateTime"))[0];
                        }
                        else
                        {
                            endDateTime = DateTime.MinValue;
                        }
                    }
                    // startDate is the only date the export filter checks further down. A document
                    // with an empty or DBNull StartDate keeps MinValue and is judged on that
                    // value.
                    if (((object[])docCalendarDoc.GetItemValue("StartDate"))[0] != DBNull.Value)
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("StartDate"))[0].ToString()))
                        {
                            startDate = (DateTime)((object[])docCalendarDoc.GetItemValue("StartDate"))[0];
                        }
                        else
                        {
                            startDate = DateTime.MinValue;
                        }
                    }
                    if (((object[])docCalendarDoc.GetItemValue("STARTDATETIME"))[0] != DBNull.Value)
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("STARTDATETIME"))[0].ToString()))
                        {
                            startDateTime = (DateTime)((object[])docCalendarDoc.GetItemValue("STARTDATETIME"))[0];
                        }
                        else
                        {
                            startDateTime = DateTime.MinValue;
                        }
                    }
                    if (((object[])docCalendarDoc.GetItemValue("StartTime"))[0] != DBNull.Value)
                    {
                        // StartTime is the only date item that also checks the runtime type before
                        // casting. GetType().ToString() returns the full type name, so only a real
                        // DateTime is cast, and text or a number becomes MinValue instead of
                        // throwing.
                        if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("StartTime"))[0].ToString()) && ((object[])docCalendarDoc.GetItemValue("StartTime"))[0].GetType().ToString().Equals("System.DateTime"))
                        {
                            startTime = (DateTime)((object[])docCalendarDoc.GetItemValue("StartTime"))[0];
                        }
                        else
                        {
                            startTime = DateTime.MinValue;
                        }
                    }
                    // EndTime has no type check, so unlike StartTime a text value here throws on
                    // the cast and the document is skipped.
                    if (((object[])docCalendarDoc.GetItemValue("EndTime"))[0] != DBNull.Value)
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("EndTime"))[0].ToString()))
                        {
                            endTime = (DateTime)((object[])docCalendarDoc.GetItemValue("EndTime"))[0];
                        }
                        else
                        {
                            endTime = DateTime.MinValue;
                        }
                    }
                    // repeatFor is stored as an int, so the column gets a number, not text.
                    int repeatFor = 0;
                    // DBNull.ToString() returns an empty string, so both an empty text value and a
                    // DBNull value take this branch and give 0.
                    if (((object[])docCalendarDoc.GetItemValue("RepeatFor"))[0].ToString() == "")
                    {
                        repeatFor = 0;
                    }
                    else
                    {
                        // Convert.ToInt32 rounds a double to the nearest integer, with ties going
                        // to the even number, so 2.5 gives 2 and 3.5 gives 4. Text that is not a
                        // number throws FormatException and lands in the catch.
                        repeatFor = Convert.ToInt32(((object[])docCalendarDoc.GetItemValue("RepeatFor"))[0]);
                    }
                    // The same folder name fills both folder columns of the row and is also passed
                    // to getAttachment.
                    string strFolderName = "Calendar";
                    // getAttachment runs before the filter test, so it is called for every
                    // Appointment document that gets this far, including ones the date filter then
                    // leaves out. Its result fills the last column of the row.
                    string strAttachments = getAttachment(docCalendarDoc, strFolderName, attachmentPath);
                    // With the calendar date filter on, the document's StartDate decides between a
                    // full row and AddBlankCalendarTable. With the filter off, every Appointment
                    // document that reaches this point becomes a row.
                    if (m_ExportFilter.CalendarDateFilter)
                    {
                        // Both sides use .Date, so the time of day is ignored and both bounds are
                        // inclusive. With From and To set to the same day, a StartDate at any hour
                        // of that day passes. A StartDate left at MinValue passes only when From
                        // is also MinValue.
                        if ((startDate.Date >= m_ExportFilter.Calendar_CreatedOn_From.Date) && (startDate.Date <= m_ExportFilter.Calendar_CreatedOn_To.Date))
                        {
                            // DataRowCollection.Add assigns these values to CalendarTable's
                            // columns by position, so this order must match the column order
                            // exactly. It differs from the reading order above; location and
                            // PreventCounter, for example, sit far earlier here than where they
                            // are read. More values than columns, or a value that cannot be stored
                            // in its column's type, makes Add throw, and the catch then drops the
                            // document.
                            CalendarTable.Rows.Add(new object[]
							{
								0,
								strFolderName,
								strFolderName,
								inviteeName,
								appointmentType,
								apptUNID,
								strBody,
								strBodyFormat,
								bookFreeTime,
								broadcast,
								chair,
								categories,
								chair1,
								subject,
								conferenceCallInfo,
								dispAlarms,
								dispAlarmsRd,
								dispAppointmentType,
								dispBodyDocLink,
								dispDuplicateEntry,
								dispDuration,
								dispDuration_1,
								dispMeetingPassword,
								dispMeetingPassword_1,
								dispReadRepeatDateList,
								dispRepeatAdjust,
								dispRepeatDateList,
								dispRepeateDates,
								dispRepeateText,
								dispRestrictAttendence,
								encrypt,
								endDate,
								endDateTime,
								endTimeZone,
								enterBlindCopyTo,
								enterCopyTo,
								enterSendTo,
								excludeFromView,
								form,
								from,
								iSBroadcast,
								languagePreference,
								localTimeZone,
								location,
								logo,
								mailOptions,
								namePreference,
								notes,
								onlineLocation,
								onlineMeeting,
								onlinePlace,
								orgConfidential,
								orgTable,
								PreventCounter,
								preventDelegate,
								principal,
								r5track,
								readOnlineLocation,
								resources,
								returnReceipt,
								roomToReserve,
								saveOptions,
								schedulerSwitcher,
								sign,
								startDate,
								startDateTime,
								startTime,
								startTimeZone,
								clientSupportsAltName,
								tmpAdditionalInviteeButton,
								tmpAdditionalRoomsButton,
								tmpAppointmentType,
								tmpBroadcast,
								tmpChair,
								tmpConfCallInfo,
								tmpDefDuration,
								tmpDelegee,
								tmpDuration,
								tmpEndDate1,
								tmpEndDateTZText,
								tmpEndTime1,
								tmpEndTimeTZTText,
								tmpEndTime_Local,
								tmpEventLabel,
								tmpFYIAttendees,
								tmpHideTimeZone,
								tmpICALCompatibilityMode,
								tmpInviteeName,
								tmpLocation,
								tmpLocationOnly,
								tmpLongDayNames,
								tmpMonthsNames,
								tmpNoActionBar,
								tmpOEMClient,
								tmpOptionalAttendees,
								tmpOwner,
								tmpOwnerHW,
								tmpParticipantHW,
								tmpReadCategories,
								tmpReadFYIAttendees,
								tmpReadOptionalAttendees,
								tmpReadRequiredAttendees,
								tmpReadResources,
								tmpRepeatConflictDates,
								tmpRepeatsText,
								tmpRequiredAttendees,
								tmpResources,
								tmpRID,
								tmpRIMDMP,
								tmpRIW,
								tmpRIY,
								tmpRoom,
								tmpRoom1,
								tmpRooms,
								tmpRW,
								tmpScheduleSwitch,
								tmpSentBy,
								tmpSeperator,
								tmpShortDayNames,
								tmpStartDate1,
								tmpStartDateTZTText,
								tmpStartTime1,
								tmpStartTimeTZTText,
								tmpStartTime_Local,
								tmpSubEncrypt,
								tmpSubSign,
								tmpTopicEdit,
								tmpTopicRead,
								tmpTZText,
								UpdateSeq,
								webDateTimeInit,
								whiteBoardContent,
								audioVideoFlags,
								blindCopyTo,
								copyTo,
								deliveryReport,
								dispRepeateDateList,
								dispNum,
								endTime,
								iNetBlindCopyTo,
								iNetCopyTo,
								iNetSendTo,
								isExternal,
								meetingPassword,
								meetingType,
								moderator,
								onlinePlaceToReserve,
								orgRepeat,
								presenters,
								repeatFor,
								repeatForUnit,
								repeatHow,
								repeatInterval,
								repeats,
								startDay,
								repeatUnit,
								untilDay,
								repeatWeekends,
								restrictAttendence,
								rR2,
								sametimeType,
								sendTo,
								sTPermissions,
								sTPermPresent,
								sTRecordMeeting,
								tmpappttype,
								tmpWhichList,
								txtNum,
								xMtg,
								xToDo,
								"False",
								strAttachments
							});
                        }
                        else
                        {
                            // A document outside the date range gets no data row;
                            // AddBlankCalendarTable is called with the folder name instead.
                            AddBlankCalendarTable(strFolderName);
                        }
                    }
                    else
                    {
                        // With the filter off, this adds the same row, value for value, as the
                        // filtered branch. Any value added, removed or moved in one array must be
                        // changed the same way in the other and in the table's columns.
                        CalendarTable.Rows.Add(new object[]
						{
							0,
							strFolderName,
							strFolderName,
							inviteeName,
							appointmentType,
							apptUNID,
							strBody,
							strBodyFormat,
							bookFreeTime,
							broadcast,
							chair,
							categories,
							chair1,
							subject,
							conferenceCallInfo,
							dispAlarms,
							dispAlarmsRd,
							dispAppointmentType,
							dispBodyDocLink,
							dispDuplicateEntry,
							dispDuration,
							dispDuration_1,
							dispMeetingPassword,
							dispMeetingPassword_1,
							dispReadRepeatDateList,
							dispRepeatAdjust,
							dispRepeatDateList,
							dispRepeateDates,
							dispRepeateText,
							dispRestrictAttendence,
							encrypt,
							endDate,
							endDateTime,
							endTimeZone,
							enterBlindCopyTo,
							enterCopyTo,
							enterSendTo,
							excludeFromView,
							form,
							from,
							iSBroadcast,
							languagePreference,
							localTimeZone,
							location,
							logo,
							mailOptions,
							namePreference,
							notes,
							onlineLocation,
							onlineMeeting,
							onlinePlace,
							orgConfidential,
							orgTable,
							PreventCounter,
							preventDelegate,
							principal,
							r5track,
							readOnlineLocation,
							resources,
							returnReceipt,
							roomToReserve,
							saveOptions,
							schedulerSwitcher,
							sign,
							startDate,
							startDateTime,
							startTime,
							startTimeZone,
							clientSupportsAltName,
							tmpAdditionalInviteeButton,
							tmpAdditionalRoomsButton,
							tmpAppointmentType,
							tmpBroadcast,
							tmpChair,
							tmpConfCallInfo,
							tmpDefDuration,
							tmpDelegee,
							tmpDuration,
							tmpEndDate1,
							tmpEndDateTZText,
							tmpEndTime1,
							tmpEndTimeTZTText,
							tmpEndTime_Local,
							tmpEventLabel,
							tmpFYIAttendees,
							tmpHideTimeZone,
							tmpICALCompatibilityMode,
							tmpInviteeName,
							tmpLocation,
							tmpLocationOnly,
							tmpLongDayNames,
							tmpMonthsNames,
							tmpNoActionBar,
							tmpOEMClient,
							tmpOptionalAttendees,
							tmpOwner,
							tmpOwnerHW,
							tmpParticipantHW,
							tmpReadCategories,
							tmpReadFYIAttendees,
							tmpReadOptionalAttendees,
							tmpReadRequiredAttendees,
							tmpReadResources,
							tmpRepeatConflictDates,
							tmpRepeatsText,
							tmpRequiredAttendees,
							tmpResources,
							tmpRID,
							tmpRIMDMP,
							tmpRIW,
							tmpRIY,
							tmpRoom,
							tmpRoom1,
							tmpRooms,
							tmpRW,
							tmpScheduleSwitch,
							tmpSentBy,
							tmpSeperator,
							tmpShortDayNames,
							tmpStartDate1,
							tmpStartDateTZTText,
							tmpStartTime1,
							tmpStartTimeTZTText,
							tmpStartTime_Local,
							tmpSubEncrypt,
							tmpSubSign,
							tmpTopicEdit,
							tmpTopicRead,
							tmpTZText,
							UpdateSeq,
							webDateTimeInit,
							whiteBoardContent,
							audioVideoFlags,
							blindCopyTo,
							copyTo,
							deliveryReport,
							dispRepeateDateList,
							dispNum,
							endTime,
							iNetBlindCopyTo,
							iNetCopyTo,
							iNetSendTo,
							isExternal,
							meetingPassword,
							meetingType,
							moderator,
							onlinePlaceToReserve,
							orgRepeat,
							presenters,
							repeatFor,
							repeatForUnit,
							repeatHow,
							repeatInterval,
							repeats,
							startDay,
							repeatUnit,
							untilDay,
							repeatWeekends,
							restrictAttendence,
							rR2,
							sametimeType,
							sendTo,
							sTPermissions,
							sTPermPresent,
							sTRecordMeeting,
							tmpappttype,
							tmpWhichList,
							txtNum,
							xMtg,
							xToDo,
							"False",
							strAttachments
						});
                    }
                }
            }
            catch (Exception ex)
            {
                // The stack trace is logged before the message, and the exception is then
                // swallowed. The method returns normally, so its caller sees no exception, and the
                // only record that the document was skipped is this log line.
                m_objLogFile.Error("NSFClass class : addCalendarTableData :  On " + ex.StackTrace + ex.Message);
            }
        }
    }
}
