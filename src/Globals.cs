/*
 * Shared render orders, layer names and wordgroup paths. Hand dominoes draw at 10, dragged ones at
 * 12 above them, and 15 above both. Layer names must exist in project settings for
 * LayerMask.NameToLayer. Fields are static but not readonly, so runtime code can change them.
 */
using UnityEngine;

public static class Globals {

    public static int GAME_DOMINO_RENDER_ORDER = 0;
    public static int BEHIND_UI_RENDER_ORDER = 0;
    public static int INFRONT_UI_RENDER_ORDER = 15;
    public static int HAND_DOMINO_RENDER_ORDER = 10;
    public static int DRAG_DOMINO_RENDER_ORDER = 12;

    public static string HAND_LAYER = "IN_HAND";
    public static string BOARD_LAYER = "ON_BOARD";


    public static string PLACEHOLDER = "[PLACEHOLDER]";

    public static string WEATHER_PATH = "Normal/Weather";
    public static string HEALTH_PATH = "Normal/Health";
    public static string SCHOOL_PATH = "Normal/School";
    public static string SPORTS_PATH = "Normal/Sports";
    public static string MIX28_PATH = "Mixed/Mix 28";
    public static string MIX55_PATH = "Mixed/Mix 55";
}
