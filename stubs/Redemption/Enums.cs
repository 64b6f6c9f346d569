// Stand-in for the Redemption library (a COM library over Outlook's MAPI); this is NOT the real product.
// Written from its callers in src/. This file: the enumerations src/ names, with the members it uses, at
// Outlook's and Redemption's values (the code's own literals agree: folder types 6, 9, 10, 11, 13, 23;
// Import(path, 3) for .msg and Import(path, 1024) for RFC 822; Sensitivity 2 = private; Importance 0-2;
// FlagStatus 2 = marked; FlagIcon 5 = blue; BodyFormat 1 = plain).
namespace Redemption
{
    public enum rdoDefaultFolders
    {
        olFolderInbox = 6,
        olFolderCalendar = 9,
        olFolderContacts = 10,
        olFolderJournal = 11,
        olFolderTasks = 13,
        olFolderJunk = 23,
    }

    public enum rdoSaveAsType
    {
        olMSG = 3,
        olRFC822 = 1024,
    }

    public enum rdoAttachmentType
    {
        olByValue = 1,
    }

    public enum rdoAttachType
    {
        olByValue = 1,
    }

    public enum rdoBodyFormat
    {
        olFormatPlain = 1,
        olFormatHTML = 2,
    }

    public enum rdoBusyStatus
    {
        olFree = 0,
        olBusy = 2,
    }

    public enum rdoTaskStatus
    {
        olTaskNotStarted = 0,
        olTaskInProgress = 1,
        olTaskComplete = 2,
    }

    public enum rdoImportance
    {
        olImportanceLow = 0,
        olImportanceNormal = 1,
        olImportanceHigh = 2,
    }

    public enum rdoSensitivity
    {
        olPrivate = 2,
    }

    public enum rdoFlagStatus
    {
        olFlagMarked = 2,
    }

    public enum rdoFlagIcon
    {
        olGreenFlagIcon = 3,
        olBlueFlagIcon = 5,
        olRedFlagIcon = 6,
    }

    public enum rdoMailRecipientType
    {
        olOriginator = 0,
    }

    public enum rdoRecurrenceType
    {
        olRecursDaily = 0,
        olRecursWeekly = 1,
        olRecursMonthly = 2,
        olRecursMonthNth = 3,
        olRecursYearly = 5,
    }

    public enum rdoDaysOfWeek
    {
        olSunday = 1,
        olMonday = 2,
        olTuesday = 4,
        olWednesday = 8,
        olThursday = 16,
        olFriday = 32,
        olSaturday = 64,
    }
}
