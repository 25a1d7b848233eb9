/*
 * Keeps game-wide choices and the shared stretch count in one lazily created instance.
 */
using UnityEngine;

public class GameManager 
{
    
   private static GameManager instance;

    public bool TopingActive = false;
    public int ItemShapeSelect=2;
    public int ItemColorSelect=5;
    public int ItemTypeSelection = 0;
    public int countMaxPower = 0;



    private GameManager() { }

    /// <summary>
    /// Return singilton instance of GameManager
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            // Created on the first read of Instance; the private constructor makes this the only
            // way to get one.
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }
}
