/*
 * Handles a tap on one quiz answer image and judges it right when its sprite name matches
 * QuizController.instance.listImageAnswer[0]. QuizController.instance.selectPolicy works as a lock
 * shared by every answer button, and the first tap closes it. A right answer plays the success
 * sounds, shows the name in green and after 2 seconds enables the next button, leaving the lock
 * closed. A wrong one shows red for 2 seconds, then clears the answer and reopens the lock for
 * another try.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class btnQuizCtrl : MonoBehaviour
{
    public Text AnswerText;

    public GameObject _True;

    public GameObject _False;

    private bool checkAnswer;
    private bool selectPolicy;

    void Start()
    {
        checkAnswer = false;
        selectPolicy = true;
    }

    void Update()
    {

    }

    public void selectBtn()
    {
        Debug.Log(this.gameObject.GetComponent<Image>().sprite.name);
        // Taps made while an earlier answer is still being shown fall through and do nothing.
        if (QuizController.instance.selectPolicy)
        {
            QuizController.instance.selectPolicy = false;
            if (this.gameObject.GetComponent<Image>().sprite.name == QuizController.instance.listImageAnswer[0].name)
            {
                
                AnswerText.color = Color.green;
                checkAnswer = true;
                StartCoroutine(setAnswer());

            }  else
            {
                checkAnswer = false;
                StartCoroutine(setAnswer());
            }
        }
       
    }

    IEnumerator setAnswer()
    {
        if (checkAnswer)
        {
            // The question audio is muted during feedback and, after a right answer, stays muted.
            QuizController.instance.SoundQues.mute = true;
            QuizController.instance.AudioTOrF.clip = QuizController.instance.soundTOrF[0];
            QuizController.instance.AudioTOrF.Play();
            AnswerText.text = this.gameObject.GetComponent<Image>().sprite.name;
            AnswerText.color = Color.green;
            _True.SetActive(true);

            yield return new WaitForSeconds(2f);
            QuizController.instance.AudioTOrF.clip = QuizController.instance.soundTOrF[2];
            QuizController.instance.AudioTOrF.Play();
            QuizController.instance.BtnNext.SetBool("Active", true);
            QuizController.instance.canNext = true;
        } else
        {
            QuizController.instance.SoundQues.mute = true;
            QuizController.instance.AudioTOrF.clip = QuizController.instance.soundTOrF[1];
            QuizController.instance.AudioTOrF.Play();
            AnswerText.text = this.gameObject.GetComponent<Image>().sprite.name;
            AnswerText.color = Color.red;
            _False.SetActive(true);
            yield return new WaitForSeconds(2f);
            QuizController.instance.AudioTOrF.clip = null;
            QuizController.instance.SoundQues.mute = false;
            _False.SetActive(false);
            AnswerText.text = string.Empty;
            QuizController.instance.selectPolicy = true;
        }
    }
}
