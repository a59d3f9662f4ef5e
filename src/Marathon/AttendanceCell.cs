/*
 * Shows one day's cell in the attendance panel. Refresh, run on Awake and on each enable, makes
 * the button pressable for any day up to one past the claimed count and checks every day already
 * claimed. OnClick claims the day, stores it as the new claimed count and shows an alert whose
 * callback grants the reward and closes the panel.
 */
namespace Marathon
{
    using UnityEngine;
    using UnityEngine.UI;


    public class AttendanceCell : MonoBehaviour
    {

        public GameObject checkMark;
        public Button button;

        public Text attendanceText;

        public int day;

        public int rewardCoin = 0;
        public int rewardRubi = 0;
        public int rewardTicket = 0;


        void Awake()
        {
            Refresh();

            // The label is built once in Awake from day and the localized suffix.
            attendanceText.text = day + Util.LocalizedText("day");
        }

        void Start()
        {

        }

        void Update()
        {

        }

        public void OnClick()
        {
            // A checked cell is already claimed, so clicks on it do nothing.
            if (checkMark.activeSelf)
                return;


            checkMark.SetActive(true);

            // The claimed count is stored now, before the alert's callback grants the reward.
            Singleton<GameProperty>.Instance.SetLocalAttendanceDays(day);
            Singleton<GACenter>.Instance.LogEventValue("game", "attendace_" + day, day);


            // The first matching branch wins: coin with ticket, ruby with ticket, coin, ruby, then
            // ticket alone. A cell with coin and ruby but no ticket pays only the coin; one with
            // no positive reward shows nothing.
            if (rewardCoin > 0 && rewardTicket > 0)
            {
                Singleton<AlertViewController>.Instance.Show(string.Format(Util.LocalizedText("get_coin_and_ticket"),
                    Util.ToFormattedThousands(rewardCoin), rewardTicket), () =>
                    {

                        Singleton<GameProperty>.Instance.AddCoin(rewardCoin);
                        // Tickets are added by reading the stored count and writing it back
                        // increased.
                        Singleton<GameProperty>.Instance.SetHeroDeathModeTicket(Singleton<GameProperty>.Instance.GetHeroDeathModeTicket() + rewardTicket);

                        HideAttendancePanel();

                    });
            }
            else if (rewardRubi > 0 && rewardTicket > 0)
            {
                Singleton<AlertViewController>.Instance.Show(string.Format(Util.LocalizedText("get_rubi_and_ticket"),
                    Util.ToFormattedThousands(rewardRubi), rewardTicket), () =>
                    {

                        Singleton<GameProperty>.Instance.AddRubi(rewardRubi);
                        Singleton<GameProperty>.Instance.SetHeroDeathModeTicket(Singleton<GameProperty>.Instance.GetHeroDeathModeTicket() + rewardTicket);

                        HideAttendancePanel();

                    });

            }
            else if (rewardCoin > 0)
            {
                Singleton<AlertViewController>.Instance.Show(string.Format(Util.LocalizedText("get_coin_by_coupon"),
                    Util.ToFormattedThousands(rewardCoin)), () =>
                    {

                        HideAttendancePanel();

                        Singleton<GameProperty>.Instance.AddCoin(rewardCoin);

                    });


            }
            else if (rewardRubi > 0)
            {
                Singleton<AlertViewController>.Instance.Show(string.Format(Util.LocalizedText("get_rubi_by_coupon"),
                    Util.ToFormattedThousands(rewardRubi)), () =>
                    {

                        HideAttendancePanel();

                        Singleton<GameProperty>.Instance.AddRubi(rewardRubi);

                    });

            }
            else if (rewardTicket > 0)
            {
                Singleton<AlertViewController>.Instance.Show(string.Format(Util.LocalizedText("get_ticket_by_coupon"),
                    Util.ToFormattedThousands(rewardTicket)), () =>
                    {
                        HideAttendancePanel();

                        Singleton<GameProperty>.Instance.SetHeroDeathModeTicket(Singleton<GameProperty>.Instance.GetHeroDeathModeTicket() + rewardTicket);

                    });

            }

        }

        void OnEnable()
        {
            Refresh();
        }

        void HideAttendancePanel()
        {
            Singleton<RuntimeGameObject>.Instance.uiController.HideAttendancePanel();
        }

        void Refresh()
        {
            // With 2 days claimed, days 1 to 3 are pressable and days 1 and 2 are checked.
            bool bInteractable = Singleton<GameProperty>.Instance.GetLocalAttendanceDays() + 1 >= day;
            button.interactable = bInteractable;

            checkMark.SetActive(Singleton<GameProperty>.Instance.GetLocalAttendanceDays() >= day);
        }
    }
}
