/*
 * Holds the progress of one tracked job as plain settable values: an id, an integer status, total
 * and completed counts, start, error and end times, preformatted progress and time texts, a unit
 * name and two messages. No member computes anything from another, so Progress, ExecutionTime and
 * RemainingTime hold exactly what a caller stores. Only the Message and ErrorMessage setters do
 * work: they turn null or empty input into an empty string.
 */
using System;

namespace DradeZo.SiteFactory.WebSite.Admin.Contents
{
    public class ProgressInfo
    {
        private string m_Id;
        private int m_Status;
        private int m_Count;
        private int m_Completed;
        /// <summary>
        /// Display text as stored by the caller; it is not derived from Count and Completed.
        /// </summary>
        private string m_Progress;
        /// <summary>
        /// The three DateTime fields keep DateTime.MinValue until set, so a caller cannot tell
        /// "never set" from a real minimum time.
        /// </summary>
        private DateTime m_StartTime;
        private DateTime m_ErrorTime;
        private DateTime m_EndTime;
        /// <summary>
        /// Already formatted text; nothing here computes it from StartTime and EndTime.
        /// </summary>
        private string m_ExecutionTime;
        private string m_RemainingTime;
        private string m_Message;
        private string m_ErrorMessage;
        private string m_UnitName;

        public string Id
        {
            get
            {
                return m_Id;
            }
            set
            {
                m_Id = value;
            }
        }

        public int Status
        {
            get
            {
                return m_Status;
            }
            set
            {
                m_Status = value;
            }
        }

        public int Count
        {
            get
            {
                return m_Count;
            }
            set
            {
                m_Count = value;
            }
        }

        public int Completed
        {
            get
            {
                return m_Completed;
            }
            set
            {
                m_Completed = value;
            }
        }

        public string Progress
        {
            get
            {
                return m_Progress;
            }
            set
            {
                m_Progress = value;
            }
        }

        public DateTime StartTime
        {
            get
            {
                return m_StartTime;
            }
            set
            {
                m_StartTime = value;
            }
        }

        public DateTime ErrorTime
        {
            get
            {
                return m_ErrorTime;
            }
            set
            {
                m_ErrorTime = value;
            }
        }

        public DateTime EndTime
        {
            get
            {
                return m_EndTime;
            }
            set
            {
                m_EndTime = value;
            }
        }

        public string ExecutionTime
        {
            get
            {
                return m_ExecutionTime;
            }
            set
            {
                m_ExecutionTime = value;
            }
        }

        public string RemainingTime
        {
            get
            {
                return m_RemainingTime;
            }
            set
            {
                m_RemainingTime = value;
            }
        }

        public string UnitName
        {
            get
            {
                return m_UnitName;
            }
            set
            {
                m_UnitName = value;
            }
        }

        public string Message
        {
            get
            {
                return m_Message;
            }
            set
            {
                // Null and empty are both stored as "", so after any assignment the getter never
                // returns null; before the first assignment it still returns null.
                if (string.IsNullOrEmpty(value))
                {
                    m_Message = "";
                    return;
                }
                m_Message = value;
            }
        }

        public string ErrorMessage
        {
            get
            {
                return m_ErrorMessage;
            }
            set
            {
                // Same normalisation as Message: once assigned, the getter returns "" instead of
                // null, so callers can concatenate without a null check.
                if (string.IsNullOrEmpty(value))
                {
                    m_ErrorMessage = "";
                    return;
                }
                m_ErrorMessage = value;
            }
        }
    }
}
