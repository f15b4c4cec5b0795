/*
 * Builds the word-puzzle board when the scene starts. Text loads the encrypted word list for
 * Category.category from Resources or a downloaded asset bundle and decrypts it. It then picks a
 * line not yet recorded in the saved UsedWords JSON and returns the answer split into words. Start
 * collects the answer's distinct vowels and consonants, grades difficulty by letter count, packs
 * the words into four centred rows with padding, and spawns one tile per grid cell. The answer,
 * letter sets and spawned tiles live in static fields that InGameController reads, and
 * ResetVariable clears them between rounds.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SceneManagement;

public class RevampedCreateTiles : MonoBehaviour
{
    [SerializeField]
    public GameObject blankTile;
    [SerializeField]
    public GameObject letterTile;
    [SerializeField]
    public GameObject textobject;

    public int rows = 4;
    public int columns = 10;
    /// <summary>
    /// The origin and offsets are in the parent's local UI units, because tiles are parented with
    /// worldPositionStays false.
    /// </summary>
    public Vector2 origin = new Vector2(-175, 80);
    public float xOffset = 48.0f;
    public float yOffset = 48.0f;

    public static List<GameObject> spawnedText = new List<GameObject>();
    public static List<GameObject> spawnedBlock = new List<GameObject>();
    public static int wordLength;

    private static int randomNumber = 0;
    public static string word_to_solve;
    public static ArrayList word_con;
    public static ArrayList word_vol;

    private static bool firstTimeLoad = true;

    private static string rijndaelKey = "REPLACE_WITH_32_CHAR_SECRET_KEY!";

    //to set original value of word_to_solve
    private string _oriWordToSolve;
    /// <summary>
    /// Holds the chosen answer in upper case, with any ", hint" part removed and its spaces kept.
    /// </summary>
    public string OriWordToSolve
    {
        get { return _oriWordToSolve;  }
        set { _oriWordToSolve = value; }
    }

    void Start()
    {
        string[] theword = Text();

        // Appends to a static string, so ResetVariable must have emptied it first or the previous
        // answer stays in front. The words are joined without spaces, so word_to_solve holds
        // letters only.
        for (int i = 0; i < theword.Length; i++)
        {
            word_to_solve += theword[i];
        }

        word_con = new ArrayList();
        word_vol = new ArrayList();

        foreach (char s in word_to_solve)
        {
            // Each distinct character is recorded once. Only A, E, I, O and U count as vowels, so
            // digits or punctuation in the answer land in word_con.
            if (!(word_con.Contains(s) || word_vol.Contains(s)))
            {
                if (s == 'A' || s == 'E' || s == 'I' || s == 'O' || s == 'U')
                {
                    word_vol.Add(s);
                } 
                else if (s != ' ')
                {
                    word_con.Add(s);
                }
            }
        }

        // Difficulty is measured on the unpadded words, before padding inserts spaces.
        DetermineDifficulty(theword);
        string[] paddedword = padding(theword);
        SpawnTiles(paddedword);

        Debug.Log("Answer " + word_to_solve);

        InGameController.Instance.InitCorrectWord();
        InGameController.Instance.InitGameWord();
        InGameController.Instance.DetermineTurn(!InGameController.Instance.playerTurn);
    }

    public static string Decrypt(string toDecrypt)
    {
        byte[] keyArray = Encoding.UTF8.GetBytes(rijndaelKey);
        // The input must be Base64, and it is decrypted in ECB mode with PKCS7 padding. Malformed
        // Base64 or a padding mismatch throws here, and nothing in this class catches it.
        byte[] toEncryptArray = System.Convert.FromBase64String(toDecrypt);

        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = keyArray;
        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;

        ICryptoTransform cTransform = rDel.CreateDecryptor();
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

        return Encoding.UTF8.GetString(resultArray);
    }

    public static void ResetVariable()
    {
        // Only the tile list references are cleared; the spawned tile objects themselves are not
        // destroyed here.
        InGameController.Instance.solve_counter = 0;
        spawnedBlock.Clear();
        wordLength = 0;
        word_to_solve = string.Empty;
        word_con.Clear();
        word_vol.Clear();
    }

    private void SpawnTiles(string[] word)
    {
        float xPos;
        float yPos;
        Vector2 position;

        for(int i=0; i<rows; i++)
        {
            for (int j = 0; j < columns; j++)
            {
                // The four corner cells are skipped, so a 4x10 grid holds 36 tiles. This is why
                // padding gives rows 0 and 3 two fewer letters.
                if ((i == 0 && j == 0) || (i == 0 && j == columns - 1) || (i == rows - 1 && j == 0) || (i == rows - 1 && j == columns - 1))
                {
                    continue;
                }

                // For example, row 1 and column 2 give x = -175 + 96 = -79 and y = 80 - 48 = 32.
                xPos = origin.x + (xOffset * j);
                yPos = origin.y - (yOffset * i);
                position = new Vector2(xPos, yPos);

                GameObject tile;
                string testlet = string.Empty;

                // Cells past the end of a row string and cells holding a space both get a blank
                // tile.
                if (j < word[i].Length && word[i][j] != ' ')
                {
                    tile = letterTile;
                    testlet = word[i][j].ToString();
                }
                else
                {
                    tile = blankTile;
                }

                GameObject spawnedTile = Instantiate(tile, position, Quaternion.identity);

                if (tile != blankTile)
                {
                    // The tag is "<letter> Tile", so every letter that can appear needs that tag
                    // defined in the project, or Unity throws when it is assigned.
                    spawnedTile.tag = testlet + " Tile";
                    Text tileText = spawnedTile.GetComponentsInChildren<Text>()[0];
                    tileText.text = testlet;
                    // Counts every letter tile, repeats included.
                    InGameController.Instance.solve_counter++;
                    spawnedBlock.Add(spawnedTile);
                }

                spawnedTile.transform.SetParent(transform, false);
            }
        }
    }

    private string[] Text()
    {
        string selectedFile = Category.category;

        TextAsset encryptedText;
        string decryptedText;
        if (DownloadAssetBundle.instance.bundle == null)
        {
            //load from resources
            encryptedText = Resources.Load("Word List/" + selectedFile, typeof(TextAsset)) as TextAsset;
        }
        else
        {
            //load from server assetbundle
            Debug.Log("SERVER loaded");
            // With a downloaded bundle the asset name gets an "[Encrypted]" prefix; otherwise it
            // is read from Resources under "Word List/".
            encryptedText = DownloadAssetBundle.instance.bundle.LoadAsset("[Encrypted]" + selectedFile, typeof(TextAsset)) as TextAsset;
        }

        decryptedText = Decrypt(encryptedText.text);

        // Splitting only on '\n' leaves any '\r' at the end of a line; GetWordToSolve trims it
        // off.
        var lines = decryptedText.Split(new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);

        var usedWords = new UsedWordsDictionary();

        //check if PlayerPrefs has usedWords, if not create new one
        if (PrefsManager.GetString("UsedWords") != string.Empty)
        {
            usedWords = JsonUtility.FromJson<UsedWordsDictionary>(PrefsManager.GetString("UsedWords"));
        }

        Debug.Log("Before: " + JsonUtility.ToJson(usedWords));

        // Starts from a random line, then probes forward from there, wrapping at the end, to skip
        // answers already used.
        randomNumber = Random.Range(0, lines.Length);
        GetWordToSolve(selectedFile, lines);

        //filter the usedWords by the category(selectedFile)
        //check if there is the category in the dictionary already
        if (!usedWords.usedWords.Exists(x => selectedFile == x.category))
        {
            //no record of the category, add new and record the word
            usedWords.usedWords.Add(new UsedWord(selectedFile, OriWordToSolve));
           Debug.Log("Newly added " + OriWordToSolve + " to " + selectedFile + " Category");
        }
        else
        {
            //there is a record, check the list if the current word has been used
            //filter the usedWords dictionary by category
            var foundCategory = usedWords.usedWords.Find(x => selectedFile == x.category);
            var foundWords = foundCategory.words;

            var iterationCount = 0;
            var add = true;
            // When the current answer is in the used list, the next line is tried and the scan
            // restarts from the start of the list (i = -1). iterationCount keeps counting across
            // restarts. For example, with 3 lines that are all used, the third probe brings
            // iterationCount to 3, and the list is reset to hold only the current answer.
            for (int i = 0; i < foundWords.Count; i++)
            {
                if (OriWordToSolve == foundWords[i])
                {
                    //check if the word already been used
                    Debug.Log(OriWordToSolve + "already been used");
                    randomNumber++;
                    iterationCount++;
                    if (randomNumber >= lines.Length)
                    {
                        randomNumber = 0;
                    }

                    GetWordToSolve(selectedFile, lines);

                    if(iterationCount >= lines.Length)
                    {
                        Debug.Log("All words in " + selectedFile + " Category has been used. Reset list");
                        foundWords.Clear();
                        foundWords.Add(OriWordToSolve);
                        Debug.Log("Added " + OriWordToSolve + " to " + selectedFile + " Category");
                        add = false;
                        break;
                    }
                    else
                    {
                        i = -1; //check the new word against the list from the start
                        continue;
                    }
                }
            }

            //if the current word hasnt been used, record it to selectedFile
            if (add)
            {
                foundWords.Add(OriWordToSolve);

                Debug.Log("Added " + OriWordToSolve + " to " + selectedFile + " Category");
            }
        }

        Debug.Log("After: " + JsonUtility.ToJson(usedWords));
        PrefsManager.UpdateString("UsedWords", JsonUtility.ToJson(usedWords));

        // Collapses runs of spaces, so each array entry is one word of the answer.
        return OriWordToSolve.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
        
    }

    //dictionary for usedWords
    [System.Serializable]
    public struct UsedWord
    {
        public string category;
        public List<string> words;

        /// <summary>
        /// A new category record starts with its first used word already in the list.
        /// </summary>
        public UsedWord(string category, string word)
        {
            this.category = category;
            this.words = new List<string> { word };
        }
    }

    public class UsedWordsDictionary
    {
        public List<UsedWord> usedWords = new List<UsedWord>();
    }

    /// <summary>
    /// Accumulates into a static total, so it relies on ResetVariable zeroing it. For example,
    /// KUALA and LUMPUR give 5+6=11 letters, which is level 3 with bonus 1.0.
    /// </summary>
    private void DetermineDifficulty(string[] generatedWord) {

        foreach (string line in generatedWord)
        {
            wordLength += line.Length;
        }


        if (wordLength <= 4)
        {
            Category.wordDifficulty = 1;
            Category.difficultyBonus = 0.5f;
            RevampedGameManager.Instance().difficultyText.text = "Mudah";
        }
        else if (wordLength <= 8)
        {
            Category.wordDifficulty = 2;
            Category.difficultyBonus = 0.75f;
            RevampedGameManager.Instance().difficultyText.text = "Sederhana";
        }
        else if (wordLength <= 12)
        {
            Category.wordDifficulty = 3;
            Category.difficultyBonus = 1.0f;
            RevampedGameManager.Instance().difficultyText.text = "Sukar";
        }
        else if (wordLength <= 16)
        {
            Category.wordDifficulty = 4;
            Category.difficultyBonus = 1.5f;
            RevampedGameManager.Instance().difficultyText.text = "Pakar";
        }
        else
        {
            Category.wordDifficulty = 5;
            Category.difficultyBonus = 2.0f;
            RevampedGameManager.Instance().difficultyText.text = "Pro";
        } 

        // Stars at index wordDifficulty and above get the empty sprite, so difficulty 2 leaves
        // stars 0 and 1 unchanged.
        if (Category.gameType == 1)
        {
            RevampedGameManager.Instance().difficultyText.gameObject.SetActive(true);
            RevampedGameManager.Instance().starPanel.SetActive(true);
            Image[] starList = RevampedGameManager.Instance().starPanel.GetComponentsInChildren<Image>();
            for (int i = 0; i < starList.Length; i++)
            {
                if (i >= Category.wordDifficulty)
                {
                    starList[i].sprite = RevampedGameManager.Instance().emptyStar;
                }
            }
        }
    }

    /// <summary>
    /// Fills rows greedily. Rows 0 and 3 hold columns-2 characters because of the missing corners,
    /// and rows 1 and 2 hold the full width. A word that exactly fills a row gets no trailing space
    /// and advances the row, and a word that would overflow starts the next row.
    /// </summary>
    private string[] padding(string[] theword)
    {
        int currentLetter = 0;
        string[] padded = { string.Empty, string.Empty, string.Empty, string.Empty };

        int maxAmount = columns;

        for (int i = 0; i < theword.Length; i++)
        {
            maxAmount = columns;
            if (currentLetter == 0 || currentLetter == 3)
            {
                maxAmount = columns - 2;
            }

            if (padded[currentLetter].Length + theword[i].Length == maxAmount)
            {
                padded[currentLetter] += theword[i];
                currentLetter++;
            }
            else if (padded[currentLetter].Length + theword[i].Length > maxAmount)
            {
                currentLetter++;
                if (i + 1 == theword.Length)
                {
                    padded[currentLetter] += theword[i];
                }
                else
                {
                    padded[currentLetter] += theword[i] + " ";
                }
            }
            else
            {
                padded[currentLetter] += theword[i] + " ";
            }
        }

        // Moves short answers down toward the middle: a single row becomes row 1, and two rows
        // shift to rows 1 and 2.
        switch (currentLetter)
        {
            case 0:
                padded[1] = padded[0];
                padded[0] = string.Empty;
                break;
            case 1:
                padded[2] = padded[1];
                padded[1] = padded[0];
                padded[0] = string.Empty;
                break;
            default:
                break;
        }

        // Rows 0 and 3 get a space on each side for the corner cells. The loop bound shrinks as
        // spaces are prepended, so ceil(gap/2) spaces are added on the left. For example, "KUALA "
        // has length 6 and a gap of 4, so it becomes "  KUALA ".
        for (int i = 0; i < 4; i++)
        {
            maxAmount = columns;
            if (i == 0 || i == 3)
            {
                padded[i] = " " + padded[i] + " ";
            }

            if (padded[i].Length < maxAmount && padded[i].Length != 0)
            {
                for (int j = 0; j < maxAmount - padded[i].Length; j++)
                {
                    padded[i] = " " + padded[i];
                }
            }
        }

        return padded;
    }

    private void GetWordToSolve(string selectedCategory, string[] lines)
    {
        // Uses the index just past the comma in ", ". For "APPLE, FRUIT", a is 6, the answer is
        // APPLE, and the hint shown as the category is FRUIT after trimming. A line without ", "
        // makes a zero, and Substring(0, -1) then throws.
        var a = lines[randomNumber].Trim().IndexOf(", ") + 1;
        if (selectedCategory.Equals("Bronze") || selectedCategory.Equals("Silver") || selectedCategory.Equals("Golden") || selectedCategory.Equals("Crystal") || selectedCategory.Equals("Diamond") || selectedCategory.Equals("DrabeRa Mall") || selectedCategory.Equals("Malaysia"))
        {
            OriWordToSolve = lines[randomNumber].Trim().Substring(0, a - 1).ToUpper();
            RevampedGameManager.Instance().categoryText.text = lines[randomNumber].Substring(a, lines[randomNumber].Trim().Length - a).Trim().ToUpper();
        }
        else
        {
            // Other categories use the whole trimmed line as the answer and show the category name
            // itself.
            OriWordToSolve = lines[randomNumber].Trim().ToUpper();
            RevampedGameManager.Instance().categoryText.text = selectedCategory.ToUpper();
        }
    }
}
