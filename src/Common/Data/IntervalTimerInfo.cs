/*
 * Tells whether a fixed interval has passed since the last SetNextTime call.
 */
using System;

namespace Common.Data
{
    /// <summary>一定時間経過の判定</summary>
    public class IntervalTimerInfo
    {
        public TimeSpan Interval { get; set; }

        /// <summary>
        /// Starts at DateTime.MaxValue, so CheckTime stays false until SetNextTime arms it. With an
        /// Interval of 5 s and SetNextTime at 10:00:00, it is true from 10:00:05 and stays true
        /// until it is re-armed.
        /// </summary>
        protected DateTime m_nexttime = DateTime.MaxValue;

        public void SetNextTime(DateTime now)
        {
            m_nexttime = now + Interval;
        }

        public bool CheckTime(DateTime now)
        {
            return now >= m_nexttime;
        }
    }
}
