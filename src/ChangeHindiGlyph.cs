using UnityEngine;
using System;

public class ChangeHindiGlyph
{
    public static string Change(string originalText)
    {
        //split into words by whitespace
        string[] properWords = originalText.Split(' ');

        for (int i=0;i<properWords.Length;i++)
        {
            //only change words which have the glyph
            if (properWords[i].Contains("ि"))
            {
                //make the screwed up word an array of chars
                char[] hindiLetters = properWords[i].ToCharArray();

                // Starts at 1 because each swap needs the previous character. A glyph at index 0
                // stays put.
                for (int j = 1; j < hindiLetters.Length; j++)
                {
                    //found a misplaced glyph - now move it
                    if (hindiLetters[j] == 'ि')
                    {
                        //move the letter back one space
                        hindiLetters[j] = hindiLetters[j-1];
                        //change the element before back to the glyph
                        hindiLetters[j-1] = 'ि';
                    }
                }
                //copy back the array to the original word
                properWords[i] = new string(hindiLetters);
            }
        }
        //rejoin the words now back into a sentence
        originalText = String.Join(" ",properWords);
        // Splitting on spaces only and rejoining with single spaces keeps runs of spaces, which
        // appear as empty words.
        return originalText;
    }
}
