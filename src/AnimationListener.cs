/*
 * Relays named callbacks to the assigned player, skipping each one while player is null; the exit
 * callback also fires the optional onExitAnimation delegate.
 */
using UnityEngine;

public class AnimationListener : MonoBehaviour
{
	public ThingPlayer player = null;
	public VoidCallback onExitAnimation = null;

	void OnAttack()
	{
		if (player != null)
		{
		    player.OnAttack();
		}
	}

	void dunpa()
	{
		
	}
	
	void OnfukongAnimation()
	{
		if (player != null)
		{
            player.OnfukongAnimation();
        }
    }
	void OnIntoAnimation()
	{
		if (player != null)
		{
            player.OnIntoAnimation();
		}
	}
	void OnExitAnimation()
	{
		// Exit reaches the player only when its data is also set, but the delegate below fires
		// regardless of the player.
		if (player != null && player.data != null)
		{
            player.OnExitAnimation();
        }
        if(onExitAnimation!=null)
            onExitAnimation();
    }

	void OnSpecialEventCall()
	{
		
	}

	void OnCompleteRushing()
	{
		
	}

	void RushToWait()
	{
		
	}
	
	void OnEnable()
	{
		
	}
}
