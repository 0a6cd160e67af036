/*
 * Creates the background, dice manager and tile manager as separate root objects and links the two
 * managers, then destroys all three when this object is destroyed.
 */
using UnityEngine;

public class GameplayHandler : MonoBehaviour 
{
	public GameObject _goBg;
	public GameObject _goDiceManager;
    public GameObject _goTileManager;

	private GameObject mgoBg;
    private GameObject mgoDiceManager;
    private GameObject mgoTileManager;

	void Start () 
	{
        LoadGame();
	}

	void LoadGame()
	{
		mgoBg = (GameObject)GameObject.Instantiate (_goBg);
        mgoDiceManager = (GameObject)GameObject.Instantiate(_goDiceManager);
        mgoTileManager = (GameObject)GameObject.Instantiate(_goTileManager);
        // Both links are needed because DiceManager's click and settle paths call TileManager.
        mgoDiceManager.GetComponent<DiceManager>().SetTileManager(mgoTileManager);
        mgoTileManager.GetComponent<TileManager>().SetDiceManager(mgoDiceManager);
	}

    void UnloadGame()
	{
        if (mgoBg != null)
        {
            Destroy(mgoBg);
        }

        if (mgoDiceManager != null)
        {
            Destroy(mgoDiceManager);
        }

        if (mgoTileManager != null)
        {
            Destroy(mgoTileManager);
        }
	}

    void OnDestroy()
    {
        UnloadGame();
    }
}
