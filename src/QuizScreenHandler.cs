/*
 * Runs a two-option arithmetic quiz. Each question is a random sum, difference or product of two
 * numbers from 1 to 19. The right answer goes on one button and a random number from 1 to 49 on
 * the other. CheckAnswer compares the tapped button's text with the stored answer: a right answer
 * on the sixth or any later question completes the level, a second wrong answer fails it, and any
 * other answer shows a one-second alert and then a new question.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class QuizScreenHandler : MonoBehaviour
{

    public Text EquationText;
    public Text RightAnwerByUserText;
    public Text WrongAnswerByUserText;
    public Button Option1;
    public Button Option2;
    public GameObject AlertRight;
    public GameObject AlertWrong;
    public GameObject QuestionPanel;
    public GameObject mQuizScreen;

    private enum Operators
    {
        Plus,
        Minus,
        Multiply
    }

    private int mOperand1;
    private int mOperand2;
    private int mOperator;
    private int mAnswer;

    private GameObject WrongRef;
    private GameObject RightRef;
    private int RightAnswerCount;
    private int WrongAnswerCount;
    private int TotalQuestions;

    /// <summary>
    /// Counters are reset before the first equation is generated, so TotalQuestions counts the
    /// first question too.
    /// </summary>
    void Start () {
        RightAnswerCount = 0;
        WrongAnswerCount = 0;
        TotalQuestions = 0;
        GenerateNewEquation();
    }

    public void GenerateNewEquation()
    {
        mOperand1 = Random.Range (1, 20);
        mOperand2 = Random.Range(1, 20);
        // Operand 2 is redrawn until it is no larger than operand 1, which keeps every difference
        // at zero or above. For example, with 5 and 12, the 12 is redrawn until it is 5 or less.
        while (mOperand2 > mOperand1) {

            mOperand2 = Random.Range(1, 20);
        }
        
        // Range(1, 100) yields 1 to 99, and modulo 3 maps exactly 33 of those values to each of 0,
        // 1 and 2, so each operator is equally likely.
        mOperator = Random.Range(1, 100) % 3;
        EquationText.text = BuildEquation();
        CalculateRightAnswer();
        SetOptions();
        TotalQuestions++;
    }

    private String BuildEquation()
    {
        return string.Format(" {0} {1} {2} = ?", mOperand1, GetSymbol(), mOperand2);
    }

    private char GetSymbol()
    {
        if (mOperator == (int) Operators.Plus)
        {
            return '+';
        }
        else if (mOperator == (int) Operators.Minus)
        {
            return '-';
        }
        else
        {
            return 'x';
        }
    }

    /// <summary>
    /// mOperator is always 0 to 2, so one branch always sets mAnswer; the largest possible product
    /// is 19 x 19 = 361.
    /// </summary>
    private void CalculateRightAnswer()
    {
        if (mOperator == (int) Operators.Plus)
        {
            mAnswer = mOperand1 + mOperand2;
        }
        else if ( mOperator == (int) Operators.Minus)
        {
            mAnswer = mOperand1 - mOperand2;
        }
        else if( mOperator == (int) Operators.Multiply)
        {
            mAnswer = mOperand1 * mOperand2;
        }
    }

    private void SetOptions()
    {

        // Of the values 1 to 99, 50 are odd, so the right answer lands on Option1 with a chance of
        // 50 in 99.
        if (Random.Range(1, 100) % 2 == 1)
        {
            Option1.gameObject.transform.GetChild(0).GetComponent<Text>().text = mAnswer.ToString();
            Option2.gameObject.transform.GetChild(0).GetComponent<Text>().text = Random.Range(1, 50).ToString();
            RightRef = Option1.gameObject;
            WrongRef = Option2.gameObject;
        }
        else
        {
            Option2.gameObject.transform.GetChild(0).GetComponent<Text>().text = mAnswer.ToString();
            Option1.gameObject.transform.GetChild(0).GetComponent<Text>().text = Random.Range(1, 50).ToString();
            RightRef = Option2.gameObject;
            WrongRef = Option1.gameObject;
        }
    }

    /// <summary>
    /// The check is by text, so the Text passed in must show the number exactly as mAnswer.ToString
    /// writes it. TotalQuestions already counts the question being answered: after Start and five
    /// more questions it is 6, so a right answer to that sixth question completes the level.
    /// </summary>
    public void CheckAnswer(Text value)
    {
        if (value.text.Equals(mAnswer.ToString()))
        {
            RightAnswerCount++;
            if (TotalQuestions >= 6)
            {
                StartCoroutine(Gameplay_Script_Handler.gsh.initFadeToBlack(1));
                Gameplay_Script_Handler.gsh.level_complete_dailoug(3);
                mQuizScreen.SetActive(false);
            }
            else
            {
                StartCoroutine(ChangeQuestion(1));
            }
        }
        else{
            WrongAnswerCount++;
            // The wrong-answer count is never reset between questions, so the second wrong answer
            // anywhere in the quiz fails it.
            if (WrongAnswerCount == 2)
            {
               StartCoroutine(Gameplay_Script_Handler.gsh.initFadeToBlack(1));
                Gameplay_Script_Handler.gsh.level_fail_dailoug();
                mQuizScreen.SetActive(false);
            }
            else
            {
                StartCoroutine(ChangeQuestion(0));
            }
        }
    }

    /// <summary>
    /// A value of 1 marks a right answer and 0 a wrong one. The question panel stays hidden while
    /// the matching alert shows for one second.
    /// </summary>
    private IEnumerator ChangeQuestion(int value)
    {
        if (value == 1)
        {
            QuestionPanel.SetActive(false);
            AlertRight.SetActive(true);
            yield return new WaitForSeconds(1.0f);
            AlertRight.SetActive(false);
            GenerateNewEquation();
            UpdateAnswerByUserText();
            QuestionPanel.SetActive(true);
            
        }
        if (value == 0)
        {
            QuestionPanel.SetActive(false);
            AlertWrong.SetActive(true);
            Handheld.Vibrate();
            yield return new WaitForSeconds(1.0f);
            AlertWrong.SetActive(false);
            UpdateAnswerByUserText();
            GenerateNewEquation();
            QuestionPanel.SetActive(true);
        }
    }

    private void UpdateAnswerByUserText()
    {
        RightAnwerByUserText.text = string.Format("RIGHT ANSWERS {0}/6", RightAnswerCount);
        WrongAnswerByUserText.text = string.Format("WRONG ANSWERS {0}/6", WrongAnswerCount);
    }

    
}
