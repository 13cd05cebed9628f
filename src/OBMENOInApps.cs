/*
 * Holds the billing key and the ordered SKU list, found lazily as a singleton. purchaseSucessEvent
 * turns a consumed purchase into a reward by matching its product id against allSkus in index
 * order. It writes the reward to PlayerPrefs and mirrors it into StaticVariables.
 */
using UnityEngine;

public class OBMENOInApps : MonoBehaviour
    {
        static OBMENOInApps _instance;
        /// <summary>
        /// Index order is fixed by the code: 0 removes ads, 1 unlocks guns, 2 unlocks levels, and 3
        /// to 7 add 30000, 75000, 125000, 420000 and 750000 to ScoreVal. An id that matches no
        /// earlier entry is compared up to allSkus[7], so fewer than eight entries would throw.
        /// </summary>
        public string[] allSkus;
        public string key;

        public static OBMENOInApps Instance
        {
            get
            {
                if (_instance == null)
                {

                    _instance = GameObject.FindObjectOfType<OBMENOInApps>();
                }

                return _instance;

            }
        }

        void Start()
        {

        }

        public void purchaseSucessEvent(GooglePurchase purchase)
        {
            Debug.Log("Purchased successfully");
            // The first matching index wins, and an id matching none of the eight grants nothing.
            if (purchase.productId == allSkus[0])
            {
                PlayerPrefs.SetString("NoAds", "true");
            }
            else if (purchase.productId == allSkus[1])
            {
                // The value is written and then read back, so StaticVariables holds exactly the
                // stored string.
                PlayerPrefs.SetString("UnlockedGuns", "1_1_1_1_1_1");
                StaticVariables._unlockedGuns = PlayerPrefs.GetString("UnlockedGuns");
            }
            else if (purchase.productId == allSkus[2])
            {
                // Sets each of the three level counters to 15.
                PlayerPrefs.SetInt("UnlockedLevels", 15);
                PlayerPrefs.SetInt("UnlockedLevels1", 15);
                PlayerPrefs.SetInt("UnlockedLevels2", 15);
                StaticVariables._unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
                StaticVariables._unlockedLevels1 = PlayerPrefs.GetInt("UnlockedLevels1");
                StaticVariables._unlockedLevels2 = PlayerPrefs.GetInt("UnlockedLevels2");
            }
            else if (purchase.productId == allSkus[3])
            {
                // Adds to the stored total, not the in-memory one, and then saves it. For example,
                // a stored 1000 becomes 31000.
                StaticVariables._scoreVal = PlayerPrefs.GetInt("ScoreVal");
                StaticVariables._scoreVal = StaticVariables._scoreVal + 30000;
                PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
            }
            else if (purchase.productId == allSkus[4])
            {
                StaticVariables._scoreVal = PlayerPrefs.GetInt("ScoreVal");
                StaticVariables._scoreVal = StaticVariables._scoreVal + 75000;
                PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
            }
            else if (purchase.productId == allSkus[5])
            {
                StaticVariables._scoreVal = PlayerPrefs.GetInt("ScoreVal");
                StaticVariables._scoreVal = StaticVariables._scoreVal + 125000;
                PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
            }
            else if (purchase.productId == allSkus[6])
            {
                StaticVariables._scoreVal = PlayerPrefs.GetInt("ScoreVal");
                StaticVariables._scoreVal = StaticVariables._scoreVal + 420000;
                PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
            }
            else if (purchase.productId == allSkus[7])
            {
                StaticVariables._scoreVal = PlayerPrefs.GetInt("ScoreVal");
                StaticVariables._scoreVal = StaticVariables._scoreVal + 750000;
                PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
            }
        }
    }
