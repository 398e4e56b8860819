/*
 * Runs a car selection screen. The player steps through cars with Prev and Next or jumps straight
 * to one, and every change goes through checkLockIcon, which refreshes the stat rows, the car
 * sprite, the arrow buttons and the buy or garage controls. The coin balance and car ownership are
 * kept in PlayerPrefs under "Coin" and "car"+n, where 1 means car n is owned. loadGameData copies
 * that ownership into iconOnOff before each refresh. Car numbers start at 1, and carNumber is
 * static, so other scripts can read the current choice.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CarSelection : MonoBehaviour
{
    public float smooth;
    public static string player_car;
    public static int carNumber;
    public Text TotalCoin;
    public Text insufficient;
    public Image[] lockIcon;
    public Image MainPlayer;
    public Sprite[] playerList;
    public GameObject performanceImage;
    public Button buy;
    public Button garage;
    public GameObject[] CostText;
    public GameObject[] BuyText;
    public GameObject[] players;
    [SerializeField]
    private Button carButton1;
    [SerializeField]
    private Button carButton2;
    private int totalCoins;
    [SerializeField]
    private int totalCars;
    public enum playerTypes
    {
        mesh,
        image
    }
    public playerTypes playertype = playerTypes.image;
    /// <summary>
    /// Ownership flags indexed by the car number, which starts at 1. Start loads entries 1 to
    /// totalCars from PlayerPrefs before they are read.
    /// </summary>
    private int[] iconOnOff = {0, 1, 1, 1, 1,1};
    /// <summary>
    /// Indexed by the car number, so price[1] is car 1 (free) and price[2] is car 2 (5000).
    /// </summary>
    private int[] price = {0, 0, 5000, 10000, 15000, 20000, 25000 };
    /// <summary>
    /// Each row fills one child of performanceImage, in order. Each column is a car, read with
    /// carNumber-1.
    /// </summary>
    private string[][] trainPerformanceChart = {
        new string[] {"1000","1200","1400","1250","1000"},
        new string[]{"ELECTRIC","DISEL","HYBRID DISEL","GAS","SOLAR ELECTRIC" },
        new string[] { "Narrow Gauge", "Standard Gauge", "Broad Gauge", "Standard Gauge", "Standard Gauge"}
    };
    public GameObject storePanel;

    private void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        totalCoins = PlayerPrefs.GetInt("Coin");
        loadGameData();
        TotalCoin.text = totalCoins + "";
        // Both arrow buttons are found by object name, which replaces any references set in the
        // Inspector.
        carButton1 = GameObject.Find("Prev").GetComponent<Button>();
        carButton2 = GameObject.Find("Next").GetComponent<Button>();
        // Start always begins on car 1, so ResetGame also returns to the first car.
        carNumber = 1;
        checkLockIcon();

        

        // Sound is unpaused only when the saved setting is 0. A key that was never saved also
        // reads as 0.
        if (PlayerPrefs.GetInt("soundOnOff") == 0 && AudioListener.pause)
        {
            AudioListener.pause = false;
        }
        
    }

    // Update is called once per frame
    void Update()
    {
    }
    void loadGameData() {
        // Starts at 1 so that index i matches the key "car"+i.
        for (int i = 1; i <= totalCars; i++)
        {
            iconOnOff[i] = PlayerPrefs.GetInt("car" + i);
        }
    }

    private void changeStat() {
        

    }

    public void left_bttn()
    {
        if (carNumber > 1)
        {
            carNumber--;
            checkLockIcon();
        }
    }

    public void right_bttn()
    {


        // Stops at totalCars; checkLockIcon disables Next there too.
        if (carNumber < totalCars)
        {
            carNumber++;
            checkLockIcon();

        }

    }
    public void store() { }

    /// <summary>
    /// Sets the car directly, for example from a thumbnail. The value must be between 1 and
    /// totalCars, because checkLockIcon indexes arrays with it.
    /// </summary>
    public void busselection(int busNumber) {
        carNumber = busNumber;
        checkLockIcon();
    
    }

    public void Drive_bttn()
    {
        // Only an owned car is saved as the driven car; otherwise the previous saved choice stays.
        // The game is reset through LevelSelection either way.
        if (iconOnOff[carNumber] == 1)
        {
            
            PlayerPrefs.SetInt("car", carNumber);
        }
        LevelSelection level = FindObjectOfType(typeof(LevelSelection)) as LevelSelection;
        level.ResetGame();
    }
    public void Buy_bttn()
    {
        // Price is in coins. For example, car 2 costs 5000, so 7000 coins leaves 2000.
        if (totalCoins >= price[carNumber])
        {
            totalCoins -= price[carNumber];
            PlayerPrefs.SetInt("Coin", totalCoins);
            // The purchase is saved before the refresh, because checkLockIcon reloads ownership
            // from PlayerPrefs.
            PlayerPrefs.SetInt("car"+carNumber, 1);
            checkLockIcon();
            TotalCoin.text = totalCoins + "";
            
        }
        else
        {
            storePanel.SetActive(true);

           
        }
    }

    public void Select_bttn()
    {
    }
    public void Back_bttn()
    {
    }

    public void checkLockIcon()
    {
        for (int i = 0; i < trainPerformanceChart.Length; i++)
        {
            performanceImage.transform.GetChild(i).GetComponent<Text>().text = trainPerformanceChart[i][carNumber-1];
        }
        if (carNumber == 1)
        {
            carButton1.interactable = false;
        }
        else
        { carButton1.interactable = true;
        }
        if (carNumber == totalCars)
        {
            carButton2.interactable = false;
        }
        else
        {
            carButton2.interactable = true;

        }

        storePanel.SetActive(false);
       
        // Reloads ownership so that a car just bought shows as unlocked.
        loadGameData();
        Debug.Log(carNumber);
        MainPlayer.sprite = playerList[carNumber-1];
        // Owned cars hide the lock, price and buy label and show the garage button. Unowned cars
        // show the price for carNumber.
        if (iconOnOff[carNumber] == 1)
        {

            lockIcon[0].enabled = false;
            buy.interactable = false;
            garage.gameObject.SetActive(true);
            BuyText[0].transform.parent.gameObject.SetActive(false);
            CostText[0].transform.parent.gameObject.SetActive(false);


        }
        else
        {
            CostText[0].transform.parent.gameObject.SetActive(true);
            CostText[0].GetComponent<Text>().text = price[carNumber]+"";
            lockIcon[0].enabled = true;
            buy.interactable = true;
            garage.gameObject.SetActive(false);
            BuyText[0].transform.parent.gameObject.SetActive(true);

        }
    }

    public void storeBttn()
    {
    }
    public void ResetGame()
    {
        Start();
    }
}
