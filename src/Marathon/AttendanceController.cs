/*
 * Decides whether the attendance panel opens and which day it offers. CheckShowingDiary asks
 * CheckOneDayPass, which compares calendar dates between the stored start timestamp and
 * currentUTCTimeStamp. That field is read here but never set, so callers must fill it first.
 * Finished cycles and broken streaks restart through Reset.
 */
namespace Marathon
{
    using UnityEngine;

    public class AttendanceController : Singleton<AttendanceController>
    {
        public int[] rewards = { 100, 300, 500, 1000, 2000, 5000, 8000, 15000 };

        public int currentUTCTimeStamp = 0;
        public System.TimeSpan timeZoneOffset;

        protected override void Initialize()
        {
            base.Initialize();

            System.TimeZone localZone = System.TimeZone.CurrentTimeZone;
            timeZoneOffset = localZone.GetUtcOffset(System.DateTime.Now);


        }

        public void CheckShowingDiary()
        {
            if (CheckOneDayPass())
            {
                int achivementDAys = Singleton<GameProperty>.Instance.GetLocalAttendanceDays();

                // After every reward day is claimed the cycle restarts, so the panel offers day 1
                // again.
                if (achivementDAys >= rewards.Length)
                {
                    Reset();
                }

                Singleton<RuntimeGameObject>.Instance.uiController.ShowAttendancePanel(Singleton<GameProperty>.Instance.GetLocalAttendanceDays() + 1);
            }
        }


        void Reset()
        {
            Debug.Log("AttendanceController Reset!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            Singleton<GameProperty>.Instance.SetLocalAttendanceStartTimestamp(currentUTCTimeStamp);
            Singleton<GameProperty>.Instance.SetLocalAttendanceDays(0);
        }

        bool CheckOneDayPass()
        {
            int achivementDAys = Singleton<GameProperty>.Instance.GetLocalAttendanceDays();
            // With nothing claimed yet, the cycle starts now and the panel shows.
            if (achivementDAys == 0)
            {
                Reset();

                return true;
            }

            System.DateTime startDate = Util.UnixTimeStampToLocalDateTime(Singleton<GameProperty>.Instance.GetLocalAttendanceStartTimestamp());
            System.DateTime currentDate = Util.UnixTimeStampToLocalDateTime(currentUTCTimeStamp);


            // Times of day are dropped so only the calendar date counts.
            System.DateTime from = new System.DateTime(startDate.Year, startDate.Month, startDate.Day);
            System.DateTime to = new System.DateTime(currentDate.Year, currentDate.Month, currentDate.Day);

            System.TimeSpan diff = to.Subtract(from);

            double DateDiff = diff.TotalDays;



            // With start date D and 2 days claimed: today D+1 gives 1, already claimed, no panel;
            // D+2 gives 2 and the panel offers day 3; D+3 or later means a day was missed, so the
            // count resets and day 1 is offered.
            if (DateDiff < achivementDAys)
                return false;

            if (DateDiff == achivementDAys)
                return true;

            Reset();

            return true;
        }

        public void Test()
        {
            System.DateTime d1 = new System.DateTime(2000, 10, 20, 0, 0, 0);
            System.DateTime d2 = new System.DateTime(2000, 10, 21, 0, 0, 0);


            System.TimeSpan diff = d2.Subtract(d1);


        }


    }
}
