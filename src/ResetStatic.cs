/// <summary>
/// Resets the static state before a scene load; only the main menu stops play, so a restart goes on playing.
/// </summary>
public static class ResetStatic
{
    public static void Reset(bool mainMenu){
        if(mainMenu){
            Move.isPlaying = false; //the menu waits for Play again
        }
    }
}
