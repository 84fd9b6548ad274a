/*
 * Runs the hacking minigame. Each enable builds an additive or multiplicative four-term sequence,
 * shows three terms and keeps the fourth as the answer. CheckAnswer scores the typed reply into
 * static counters on MissionSystemHandler and moves to the next question group. GoSignIn then
 * passes with more than three right answers, or spends a remaining chance to reset groups and
 * counters, or closes when none are left.
 */
using UnityEngine;
using UnityEngine.UI;

public class HackingMissionHandler : MonoBehaviour
{

    public GameObject MSHGO,AttemptsText;
    public GameObject MyParent;
    public Button FinishButton;
    int first,step,ans;
    public GameObject[] questionsgroups;
    int[] array = new int[4];
    // Use this for initialization
    void Start()
    {
        transform.GetChild(0).GetComponent<InputField>().text = string.Empty;
    }

    private void OnEnable()
    {
        first = Random.Range(1, 10);
        step = Random.Range(1, 10);
        // Integer Random.Range excludes the upper bound, so rnd is 0 or 1, and first and step each
        // lie in 1 to 9.
        int rnd = Random.Range(0, 2);
        switch (rnd)
        {
            case 0:
                {
                    multiply(3, first);
                    break;
                }
            case 1:
                {
                    add(3, first);
                    break;
                }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The finish button unlocks after four answers (counter 4), whatever their correctness.
        if(MissionSystemHandler.HackingCounter>3)
        {
            FinishButton.interactable = true;
        }
        else
        {
            FinishButton.interactable = false;
        }
    }

    /// <summary>
    /// Children 3, 2, 1 show the first three terms; the fourth becomes the answer. Example: first
    /// 2, step 3 shows 2, 6, 18, answer 54.
    /// </summary>
    void multiply(int no, int value)
    {
        if (no > 0)
        {
            transform.GetChild(no).GetComponent<Text>().text = string.Empty + value;
            value *= step;
            multiply(no - 1, value);
        }
        else
        {
            ans = value;
        }
    }

    /// <summary>
    /// Same fill order with addition: first 2, step 3 shows 2, 5, 8, answer 11.
    /// </summary>
    void add(int no, int value)
    {
 
        if (no > 0)
        {
            transform.GetChild(no).GetComponent<Text>().text =string.Empty + value;
            value+= step;
            add(no - 1, value);
        }
        else
        {
            ans = value;
        }
    }

    public void CheckAnswer()
    {
        // This is an exact string match: the typed text must equal the decimal answer, so "54 "
        // with a trailing space fails against 54.
        if (transform.GetChild(0).GetComponent<InputField>().text.Equals(string.Empty + ans))
        {
            MissionSystemHandler.HackingRightAnswers++;
        }
        else
        {
            print("Wrong");
        }
        MissionSystemHandler.HackingCounter++;
        // The loop stops before the last group, so when the final group is active nothing
        // switches.
        for (int i = 0; i < questionsgroups.Length-1; i++)
        {
            if (questionsgroups[i].activeSelf)
            {
                questionsgroups[i+1].SetActive(true);
                questionsgroups[i].SetActive(false);
                break;
            }
        }
    }
    public void GoSignIn()
    {
        if (MissionSystemHandler.HackingRightAnswers > 3)
        {
            MissionSystemHandler.currentlevel++;
            MyParent.SetActive(false);
            MSHGO.SetActive(true);
        }
        else if (MissionSystemHandler.RemainingChances >0)
        {
            MissionSystemHandler.RemainingChances--;
            AttemptsText.GetComponent<Text>().text = "Attempts Remain : " + MissionSystemHandler.RemainingChances;
            // Needs at least four groups; only the first is shown again.
            questionsgroups[0].SetActive(true);
            questionsgroups[1].SetActive(false);
            questionsgroups[2].SetActive(false);
            questionsgroups[3].SetActive(false);
            MissionSystemHandler.HackingRightAnswers = 0;
            MissionSystemHandler.HackingCounter = 0;
        }
        else
        {
            MyParent.SetActive(false);
            MSHGO.SetActive(true);
        }
    }
}
