/// <summary>
/// Plain serializable record of saved progress: the note total, best score, games played, drum
/// flags array and selected drum index, each behind a pass-through property.
/// </summary>
[System.Serializable]
public class GameData {
    private int noteScore;
    private int highScore;
    private int gameCount;

    private bool[] drums;  //현재 드럼 런치하는 drum
    private int selectedIndex;  //bool 배열의 번호를 물어보는 방식으로 보유한 드럼 판별하려고

    public int NoteScore { //프로퍼티
        get { return noteScore;}
        set {noteScore = value;}
    }
    public int HighScore {
        get { return highScore; }
        set { highScore = value; }
    }
    public int GameCount {
        get { return gameCount; }
        set { gameCount = value; }
    }
    public bool[] Drums
    {
        get { return drums; }
        set { drums = value; }
    }
    public int SelectedIndex
    {
        get { return selectedIndex; }
        set { selectedIndex = value; }
    }

}
