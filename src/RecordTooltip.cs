/*
 * Shows the player's best score, best combo and local rank, and briefly announces rank changes.
 * OnEnable runs Refresh, which puts a "-" placeholder in the rank line. SetRankDiff then fills in
 * the rank and picks a rank mark; on a nonzero change it swaps the normal panel for the rank
 * panel, and Update swaps it back once elapseTime passes five seconds. SetRankDiff restarts
 * elapseTime, and Update advances it only while the rank panel is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using Marathon;

public class RecordTooltip : MonoBehaviour
{
    public Text rankingText;
    public Text recordText;
    public Text comboText;
    public Image rankMarkImage;
    public Image rankMarkImageInRankPanel;
    public Sprite[] rankMarks;
    public Image[] rankInfoCells;
    public GameObject rankInfoView;
    public GameObject normalPanel;
    public GameObject rankPanel;
    public GameObject activityIndicator;
    public Text rankupStatusText;
    public Text rankDiffText;
    public float elapseTime = 0f;


    void Start()
    {
        rankMarkImage.gameObject.SetActive(false);
    }

    void Update()
    {
        if (rankPanel.activeSelf)
        {
            if (elapseTime > 5f)
            {
                normalPanel.SetActive(true);
                rankPanel.SetActive(false);
                elapseTime = 0f;
            }
            else
            {
                elapseTime += Time.deltaTime;
            }
        }
    }

    void OnEnable()
    {
        Refresh();
    }

    public void Refresh()
    {
        HideRankDiffView();
        
        rankingText.text = Util.LocalizedText("rank") + "-";
        recordText.text = Util.LocalizedText("best_score") + Util.ToFormattedThousands(Singleton<GameProperty>.Instance.GetBestScore());
        comboText.text = Util.LocalizedText("best_combo") + Util.ToFormattedThousands(Singleton<GameProperty>.Instance.GetBestCombo());
    }

    public void SetRankDiff(int diff)
    {
        activityIndicator.SetActive(false);
        int rank = Singleton<GameProperty>.Instance.GetLocalGameRank();
        rankMarkImage.gameObject.SetActive(true);
        int rankIndex;

        // Maps the rank to one of eight tiers, so rankMarks and rankInfoCells each need at least
        // eight entries. For example, rank 25 fails the 10 and 20 checks and lands in tier 3, and
        // any rank above 100 uses tier 7.
        if (rank == 1) rankIndex = 0;
        else if (rank <= 10) rankIndex = 1;
        else if (rank <= 20) rankIndex = 2;
        else if (rank <= 30) rankIndex = 3;
        else if (rank <= 50) rankIndex = 4;
        else if (rank <= 70) rankIndex = 5;
        else if (rank <= 100) rankIndex = 6;
        else rankIndex = 7;

        rankMarkImage.sprite = rankMarks[rankIndex];
        rankMarkImageInRankPanel.sprite = rankMarks[rankIndex];

        // Clears every cell to fully transparent, so that only the current tier's cell shows, at
        // half alpha.
        foreach (Image image in rankInfoCells)
        {
            image.color = new Color(1f, 1f, 1f, 0f);
        }

        rankInfoCells[rankIndex].color = new Color(1f, 1f, 1f, 0.5f);

        if (diff == 0)
        {
            HideRankDiffView();
            rankingText.text = Util.LocalizedText("rank") + rank;
        }
        else
        {
            normalPanel.SetActive(false);
            rankPanel.SetActive(true);

            // A negative diff means the rank number fell, which is a rise: diff -3 at rank 12
            // shows "12(▲3)" in red.
            if (diff < 0)
            {
                //상승
                rankDiffText.text = Util.ToFormattedThousands(rank) + "<color=red>(▲" + Mathf.Abs(diff) + ")</color>";

                rankupStatusText.text = "RANK UP!!!";
                rankingText.text = Util.LocalizedText("rank") + rank + "<color=red>(▲" + Mathf.Abs(diff) + ")</color>";
            }
            else
            {
                //하락
                rankDiffText.text = Util.ToFormattedThousands(rank) + "<color=blue>(▼" + Mathf.Abs(diff) + ")</color>";

                rankupStatusText.text = "RANK DOWN...";
                rankingText.text = Util.LocalizedText("rank") + rank + "<color=blue>(▼" + Mathf.Abs(diff) + ")</color>";
            }

            // Restarts the five-second timer, so the rank panel stays up for its full time even if
            // it was already showing.
            elapseTime = 0f;
        }
    }

    public void HideRankDiffView()
    {
        normalPanel.SetActive(true);
        rankPanel.SetActive(false);
    }

    public void ToggleRankInfoView()
    {
        if (!rankInfoView.activeSelf)
        {
            // Logged only when the view is about to open, not when it closes.
            Singleton<GACenter>.Instance.LogEvent("ui", "rankMark");

        }

        rankInfoView.SetActive(!rankInfoView.activeSelf);
    }
}
