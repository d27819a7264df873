/*
 * Drives one row of letter tiles for a word. SetWord stores the word and gives its letters to the
 * first tiles, hiding the surplus; FinishWord later reveals those letters one by one after half a
 * second, 0.1 seconds apart with a sound each, while FinishWordFast reveals every tile at once.
 */
using UnityEngine;
using System.Collections;

public class MyWord : MonoBehaviour {

    public MyChar[] charScripts;

    public string word = string.Empty;

    void Awake()
    {
        charScripts = GetComponentsInChildren<MyChar>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}


    public void SetWord(string word)
    {
        this.word = word;
        for (int i = 0; i < charScripts.Length; i++)
        {
            if (i < word.Length)
            {
                charScripts[i].gameObject.SetActive(true);
                charScripts[i].SetChar(word[i]);
            }
            else
            {
                charScripts[i].gameObject.SetActive(false);
            }
        }
    }


    public void FinishWord()
    {
        StartCoroutine("DelayFinishChar");
    }

    IEnumerator DelayFinishChar()
    {
        yield return new WaitForSeconds(0.5f);

        // Loops over word.Length, so it relies on SetWord having supplied at least that many
        // tiles.
        for (int i = 0; i < word.Length; i++)
        {
            charScripts[i].FinishChar();
            SoundManager.instance.PlayClip("字符出现",0);
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void FinishWordFast()
    {
        for (int i = 0; i < charScripts.Length; i++)
        {
            charScripts[i].FinishCharFast();
        }
    }
}
