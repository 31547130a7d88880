/*
 * Static values shared across scenes: current profile and position, audio, brightness and language
 * settings, and pause and game-state flags.
 */
using UnityEngine;

public static class SavedSettings {

    public static int DoorId;
    public static int ChapterId;

    public static int PlayerId=0; // starts from 0

    public static float SfxValue;
    public static float MusicValue;
    public static float BrightnessValue;
    public static string Language; 

    public static bool IsGamePaused;
    public static bool IsQuitPushed;
	public static bool IsGameOn;
}
