/*
 * Serializable record for one world: a name, a length, six float lists labelled as trends and two
 * int lists. Each property only reads or writes its backing field, with no checks or copying. So a
 * returned list is the world's own list, and edits through it change the world. Every field starts
 * at its default, so the lists are null until assigned.
 */
using System.Collections.Generic;

[System.Serializable]
public class WorldClass {
    /// <summary>
    /// These fields are private and lack [SerializeField], so Unity's inspector serialization skips
    /// them even though the class is System.Serializable.
    /// </summary>
    string worldName;
    int worldLength;

    /// <summary>
    /// Nothing here ties the trend list lengths to each other or to worldLength.
    /// </summary>
    List<float> trend_turnPercent;
    List<float> trend_blockPercent;
    List<float> trend_stageLength;
    List<float> trend_normalLimit;
    List<float> trend_lineLimit;
    List<float> trend_cps;

    List<int> unlockPattern;
    List<int> answerSheet;
    
    public string WorldName
    {
        get
        {
            return this.worldName;
        }
        set
        {
            this.worldName = value;
        }
    }
    public int WorldLength
    {
        get
        {
            return this.worldLength;
        }
        set
        {
            this.worldLength = value;
        }
    }
    public List<float> Trend_turnPercent
    {
        get
        {
            return this.trend_turnPercent;
        }
        set
        {
            this.trend_turnPercent = value;
        }
    }
    public List<float> Trend_blockPercent
    {
        get
        {
            return this.trend_blockPercent;
        }
        set
        {
            this.trend_blockPercent = value;

        }
    }
    public List<float> Trend_stageLength
    {
        get
        {
            return this.trend_stageLength;
        }
        set
        {
            this.trend_stageLength = value;

        }
    }
    public List<float> Trend_normalLimit
    {
        get
        {
            return this.trend_normalLimit;
        }
        set
        {
            this.trend_normalLimit = value;

        }
    }
    public List<float> Trend_lineLimit
    {
        get
        {
            return this.trend_lineLimit;

        }
        set
        {
            this.trend_lineLimit = value;

        }
    }
    public List<float> Trend_cps
    {
        get
        {
            return this.trend_cps;

        }
        set
        {
            this.trend_cps = value;

        }
    }
    public List<int> UnlockPattern
    {
        get
        {
            return this.unlockPattern;

        }
        set
        {
            this.unlockPattern = value;

        }
    }

    public List<int> AnswerSheet
    {
        get
        {
            return this.answerSheet;

        }
        set
        {
            this.answerSheet = value;

        }
    }
}
