/*
 * Data record on UnitData for a question with answer texts and answer ids; the short constructor
 * leaves hasImages false and audioFilename and glitchIDs null, and neither constructor sets
 * sounds.
 */
using UnityEngine;
 
public class QuestionData : UnitData
{
    public string question;
    public string[] answers;
    public int[] answerIDs;
    public bool hasImages;
    public string audioFilename; // this is the actual filename of a resources
    public int[] glitchIDs;
    public string[] sounds;

    /// <summary>
    /// Arrays are stored as passed, not copied, so later changes made by the caller show through.
    /// </summary>
    public QuestionData(int id, string question, string[] answers, int[] answer_ids) : base(id)
	{
        this.question = question;
        this.answers = answers;
        answerIDs = answer_ids;
	}

    public QuestionData(int id, string question, string[] answers, int[] answer_ids, bool has_images, string audio_filename, int[] glitch_ids) : base(id)
	{
        this.question = question;
        this.answers = answers;
        answerIDs = answer_ids;
        this.hasImages = has_images;
        this.audioFilename = audio_filename;
        this.glitchIDs = glitch_ids;
	}
   
}
