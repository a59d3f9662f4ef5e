namespace Marathon
{
    using UnityEngine;

    /// <summary>
    /// When the player has not claimed today's reward, leaving the panel asks for confirmation
    /// first.
    /// </summary>
    public class AttendancePanel : BackButtonSupportMonoBehaviour
    {
        private int achivementDays = 0;

        void Start()
        {

        }

        void Update()
        {

        }

        public override void BackAction()
        {
            // On a new day Show receives the claimed count plus one, so the two values match only
            // after today's day has been claimed; opened with the claimed count itself, back closes
            // at once.
            if (achivementDays == Singleton<GameProperty>.Instance.GetLocalAttendanceDays())
            {
                base.BackAction();
            }
            else
            {
                Singleton<AlertViewController>.Instance.Confirm(Util.LocalizedText("confirm_exit_attendance_message"), () =>
                {
                    base.BackAction();
                }, null);
            }
        }

        void OnDisable()
        {
            base.OnDisable();
        }

        public void Show(int days)
        {
            achivementDays = days;
            this.gameObject.SetActive(true);
        }


    }
}
