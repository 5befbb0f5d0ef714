/*
 * Holds the rules for each game type. GameManager creates one handler in awakeGame and calls it
 * when the timer ends and when working out experience on a win. The base class supplies empty
 * hooks, 5 experience and 1000 money. Most subclasses end the attempt with a "TIME PASSED" death
 * when the timer runs out. They score experience from the seconds since gameStartTime against the
 * level's goodFinishTime, and CarType and SpeedType also use the Registry "damage" value. Handlers
 * read state from GameManager.instance; only OffroadType keeps its own counters.
 */
using UnityEngine;

public abstract class AbstractType {

    public bool isGoodTime = true;

	public virtual void gameStart()
	{

	}

	public virtual void checkWin()
	{

	}

	public virtual void timerFinished()
	{
		
	}

	public virtual int calculateLevelExp()
	{
        
        return 5;
	}

	public virtual int calculateLevelMoney()
	{
		// GameManager pays the level's moneyForLevel and does not call this method.
		return 1000;
	}
}


public class CarType : AbstractType
{
    public CarType() : base()
    {
        
    }

    public override void gameStart()
    {
        
    }

    public override void checkWin()
    {
            
    }

    public override void timerFinished()
    {
        GameManager.instance.doDeathAction("TIME PASSED");

    }

    /// <summary>
    /// Both fields are overwritten on each call.
    /// </summary>
    float goodFinishTime = 0;
    float totalPassedTime = 0;
    /// <summary>
    /// Scores 10 within the target time, floored at 1. Without damage, each 2 s over costs 1: 10 s
    /// over a 30 s target gives 5. With damage, the damage is subtracted and each 5 s over costs 1:
    /// damage 3 and 20 s over gives 3.
    /// </summary>
    public override int calculateLevelExp()
    {
        GameManager man = GameManager.instance;
        totalPassedTime = Time.time - man.gameStartTime;
        goodFinishTime = man.getCurrentLevel().goodFinishTime;
        if (Registry.getFloat("damage") < 1)
        {
            if (totalPassedTime <= goodFinishTime)
            {
                return 10;
            }
            else
            {
                int exp = Mathf.RoundToInt(10 - (totalPassedTime - goodFinishTime) / 2);
                return exp <= 0 ? 1 : exp;
            }
        }
        else
        {
            if (totalPassedTime <= goodFinishTime)
            {
                int exp = Mathf.RoundToInt(10 - Registry.getFloat("damage"));
                return exp <= 0 ? 1 : exp;
            }
            else
            {
                int exp = Mathf.RoundToInt(10 - Registry.getFloat("damage") - (totalPassedTime - goodFinishTime) / 5);
                return exp <= 0 ? 1 : exp;
            }
        }
    
    }
}

public class CheckPointsType : AbstractType
{
    public CheckPointsType() : base()
    {

    }

    public override void gameStart()
    {

    }

    public override void checkWin()
    {

    }

    public override void timerFinished()
    {
        GameManager.instance.doDeathAction("TIME PASSED");

    }

    public override int calculateLevelExp()
    {
        // Scores 3 when timerTime is at or above goodFinishTime and 2 at or above 65% of it,
        // otherwise 1. With a 60 s target, timerTime 45 is at least 39, so it scores 2.
        if (GameManager.instance.timerTime >= GameManager.instance.getCurrentLevel().goodFinishTime)
        {
            return 3;
        }
        else if (GameManager.instance.timerTime >= GameManager.instance.getCurrentLevel().goodFinishTime * 0.65)
        {
           return 2;
        }
        else
        {
            return 1;
        }
    }
}

public class JumpType : AbstractType
{
	public JumpType() : base()
	{
		
	}

	public override void gameStart()
	{
		
	}

	public override void checkWin()
	{
		
	}

	public override void timerFinished()
	{
		GameManager.instance.doDeathAction("TIME PASSED");
	
	}

	public override int calculateLevelExp()
	{
        float passedTime = Time.time - GameManager.instance.gameStartTime;
        float goodFinishTime = GameManager.instance.getCurrentLevel().goodFinishTime;
        if ((passedTime) <= goodFinishTime)
        {
            return 10;
        }
        else
        {
            // Each 5 s over the target costs 1, floored at 1: 20 s over gives 6.
            int exp = Mathf.RoundToInt(10 - (passedTime - goodFinishTime) / 5);
            return exp <= 0 ? 1 : exp;
        }
    }
}

public class OffroadType: AbstractType
{
    /// <summary>
    /// checkWin wins once passed is at least registered, so with both at 0 the first check wins.
    /// </summary>
    public int registeredCheckpointsCount = 0;

    public int passedCheckpointsCount = 0;

    public OffroadType() : base()
    {

    }

    public override void gameStart()
    {

    }

    public override void checkWin()
    {
        if (this.passedCheckpointsCount >= this.registeredCheckpointsCount)
        {
            GameManager.instance.doWinAction();
        }
    }

    public override void timerFinished()
    {
        GameManager.instance.doDeathAction("TIME PASSED");

    }

    public override int calculateLevelExp()
    {
        if (GameManager.instance.timerTime >= GameManager.instance.getCurrentLevel().goodFinishTime)
        {
            return 3;
        }
        else if (GameManager.instance.timerTime >= GameManager.instance.getCurrentLevel().goodFinishTime * 0.65)
        {
            return 2;
        }
        else
        {
            return 1;
        }
    }
}

public class RacingType : AbstractType
{
    public RacingType() : base()
    {

    }

    public override void gameStart()
    {

    }

    public override void checkWin()
    {

    }

    public override void timerFinished()
    {
        GameManager.instance.doDeathAction("TIME PASSED");

    }

    public override int calculateLevelExp()
    {
        // Scores 3 within the target time and 2 within 125% of it: with a 40 s target, up to 50 s
        // scores 2.
        if (Time.time - GameManager.instance.gameStartTime <= GameManager.instance.getCurrentLevel().goodFinishTime)
        {
            return 3;
        }
        else if (Time.time - GameManager.instance.gameStartTime <= GameManager.instance.getCurrentLevel().goodFinishTime*1.25f)
        {
            return 2;
        }
        else return 1;
    }
}

public class SpeedType : AbstractType
{
    public SpeedType() : base()
    {

    }

    public override void gameStart()
    {

    }

    public override void checkWin()
    {

    }

    public override void timerFinished()
    {
        GameManager.instance.doDeathAction("TIME PASSED");

    }

    public override int calculateLevelExp()
    {
        float passedTime = Time.time - GameManager.instance.gameStartTime;
        float goodFinishTime = GameManager.instance.getCurrentLevel().goodFinishTime;
        if ((passedTime) <= goodFinishTime)
        {
            // Within the target, damage / 10 is subtracted: damage 30 gives 7. Later, each 2.5 s
            // over costs 1, floored at 1: 10 s over gives 6.
            return Mathf.RoundToInt(10 - Registry.getFloat("damage") / 10);
        }
        int exp = Mathf.RoundToInt(10 - (passedTime - goodFinishTime) / 2.5f);
        return exp <= 0 ? 1 : exp;
    }
}

/// <summary>
/// Inherits every base hook, so the end of the timer does nothing and a win scores 5.
/// </summary>
public class FreeType : AbstractType
{
    public FreeType() : base()
    {

    }
}
