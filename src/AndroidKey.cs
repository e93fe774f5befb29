/*
 * Declares named integer key codes as public constants on a serializable class. Apart from
 * MAX_KEYCODE, the constants are numbered one after another from 0 to 221 with no gaps and no
 * repeats. The class has no instance fields or methods, so callers read the constants by name and
 * an instance carries no data. Because the values are const, the compiler copies each number into
 * every place that reads it, so changing a value means rebuilding the code that uses it.
 */
using System;

[Serializable]
public class AndroidKey
{
  /// <summary>
  /// Zero is also the default value of an int, so an int field that was never assigned reads as
  /// KEYCODE_UNKNOWN.
  /// </summary>
  [NonSerialized]
  public const int KEYCODE_UNKNOWN = 0;
  [NonSerialized]
  public const int KEYCODE_SOFT_LEFT = 1;
  [NonSerialized]
  public const int KEYCODE_SOFT_RIGHT = 2;
  /// <summary>
  /// HOME (3) is a different value from MOVE_HOME (122), so a test for one never matches the other.
  /// </summary>
  [NonSerialized]
  public const int KEYCODE_HOME = 3;
  [NonSerialized]
  public const int KEYCODE_BACK = 4;
  [NonSerialized]
  public const int KEYCODE_CALL = 5;
  [NonSerialized]
  public const int KEYCODE_ENDCALL = 6;
  /// <summary>
  /// The digit keys form the run 7 to 16, so digit n is KEYCODE_0 + n; for example 7 + 5 = 12,
  /// which is KEYCODE_5.
  /// </summary>
  [NonSerialized]
  public const int KEYCODE_0 = 7;
  [NonSerialized]
  public const int KEYCODE_1 = 8;
  [NonSerialized]
  public const int KEYCODE_2 = 9;
  [NonSerialized]
  public const int KEYCODE_3 = 10;
  [NonSerialized]
  public const int KEYCODE_4 = 11;
  [NonSerialized]
  public const int KEYCODE_5 = 12;
  [NonSerialized]
  public const int KEYCODE_6 = 13;
  [NonSerialized]
  public const int KEYCODE_7 = 14;
  [NonSerialized]
  public const int KEYCODE_8 = 15;
  [NonSerialized]
  public const int KEYCODE_9 = 16;
  [NonSerialized]
  public const int KEYCODE_STAR = 17;
  [NonSerialized]
  public const int KEYCODE_POUND = 18;
  /// <summary>
  /// The five directional codes are the consecutive values 19 to 23, so the single test 19 &lt;=
  /// code &lt;= 23 covers all of them.
  /// </summary>
  [NonSerialized]
  public const int KEYCODE_DPAD_UP = 19;
  [NonSerialized]
  public const int KEYCODE_DPAD_DOWN = 20;
  [NonSerialized]
  public const int KEYCODE_DPAD_LEFT = 21;
  [NonSerialized]
  public const int KEYCODE_DPAD_RIGHT = 22;
  [NonSerialized]
  public const int KEYCODE_DPAD_CENTER = 23;
  /// <summary>
  /// VOLUME_UP (24) and VOLUME_DOWN (25) are separate from VOLUME_MUTE (164) and MUTE (91), which
  /// sit far away in the numbering.
  /// </summary>
  [NonSerialized]
  public const int KEYCODE_VOLUME_UP = 24;
  [NonSerialized]
  public const int KEYCODE_VOLUME_DOWN = 25;
  /// <summary>
  /// POWER (26) is a separate code from TV_POWER (177), STB_POWER (179) and AVR_POWER (181).
  /// </summary>
  [NonSerialized]
  public const int KEYCODE_POWER = 26;
  [NonSerialized]
  public const int KEYCODE_CAMERA = 27;
  [NonSerialized]
  public const int KEYCODE_CLEAR = 28;
  /// <summary>
  /// Letters run 29 to 54 in alphabetical order, so a letter's code is KEYCODE_A plus its offset
  /// from 'A'; for 'M' that is 29 + 12 = 41, which is KEYCODE_M.
  /// </summary>
  [NonSerialized]
  public const int KEYCODE_A = 29;
  [NonSerialized]
  public const int KEYCODE_B = 30;
  [NonSerialized]
  public const int KEYCODE_C = 31;
  [NonSerialized]
  public const int KEYCODE_D = 32;
  [NonSerialized]
  public const int KEYCODE_E = 33;
  [NonSerialized]
  public const int KEYCODE_F = 34;
  [NonSerialized]
  public const int KEYCODE_G = 35;
  [NonSerialized]
  public const int KEYCODE_H = 36;
  [NonSerialized]
  public const int KEYCODE_I = 37;
  [NonSerialized]
  public const int KEYCODE_J = 38;
  [NonSerialized]
  public const int KEYCODE_K = 39;
  [NonSerialized]
  public const int KEYCODE_L = 40;
  [NonSerialized]
  public const int KEYCODE_M = 41;
  [NonSerialized]
  public const int KEYCODE_N = 42;
  [NonSerialized]
  public const int KEYCODE_O = 43;
  [NonSerialized]
  public const int KEYCODE_P = 44;
  [NonSerialized]
  public const int KEYCODE_Q = 45;
  [NonSerialized]
  public const int KEYCODE_R = 46;
  [NonSerialized]
  public const int KEYCODE_S = 47;
  [NonSerialized]
  public const int KEYCODE_T = 48;
  [NonSerialized]
  public const int KEYCODE_U = 49;
  [NonSerialized]
  public const int KEYCODE_V = 50;
  [NonSerialized]
  public const int KEYCODE_W = 51;
  [NonSerialized]
  public const int KEYCODE_X = 52;
  [NonSerialized]
  public const int KEYCODE_Y = 53;
  [NonSerialized]
  public const int KEYCODE_Z = 54;
  /// <summary>
  /// COMMA (55) and PERIOD (56) are not the same values as NUMPAD_COMMA (159) and NUMPAD_DOT (158).
  /// </summary>
  [NonSerialized]
  public const int KEYCODE_COMMA = 55;
  [NonSerialized]
  public const int KEYCODE_PERIOD = 56;
  /// <summary>
  /// Each left modifier has an odd value, and its right-hand partner sits one above it: ALT 57/58,
  /// SHIFT 59/60, CTRL 113/114, META 117/118. A test for either side has to accept both values.
  /// </summary>
  [NonSerialized]
  public const int KEYCODE_ALT_LEFT = 57;
  [NonSerialized]
  public const int KEYCODE_ALT_RIGHT = 58;
  [NonSerialized]
  public const int KEYCODE_SHIFT_LEFT = 59;
  [NonSerialized]
  public const int KEYCODE_SHIFT_RIGHT = 60;
  [NonSerialized]
  public const int KEYCODE_TAB = 61;
  [NonSerialized]
  public const int KEYCODE_SPACE = 62;
  [NonSerialized]
  public const int KEYCODE_SYM = 63;
  [NonSerialized]
  public const int KEYCODE_EXPLORER = 64;
  [NonSerialized]
  public const int KEYCODE_ENVELOPE = 65;
  /// <summary>
  /// ENTER (66) and NUMPAD_ENTER (160) are distinct, so code that reacts to Enter from both places
  /// needs both values.
  /// </summary>
  [NonSerialized]
  public const int KEYCODE_ENTER = 66;
  /// <summary>
  /// DEL (67) and FORWARD_DEL (112) are different codes.
  /// </summary>
  [NonSerialized]
  public const int KEYCODE_DEL = 67;
  [NonSerialized]
  public const int KEYCODE_GRAVE = 68;
  /// <summary>
  /// MINUS (69) and EQUALS (70) have separate numpad counterparts, NUMPAD_SUBTRACT (156) and
  /// NUMPAD_EQUALS (161).
  /// </summary>
  [NonSerialized]
  public const int KEYCODE_MINUS = 69;
  [NonSerialized]
  public const int KEYCODE_EQUALS = 70;
  [NonSerialized]
  public const int KEYCODE_LEFT_BRACKET = 71;
  [NonSerialized]
  public const int KEYCODE_RIGHT_BRACKET = 72;
  [NonSerialized]
  public const int KEYCODE_BACKSLASH = 73;
  [NonSerialized]
  public const int KEYCODE_SEMICOLON = 74;
  [NonSerialized]
  public const int KEYCODE_APOSTROPHE = 75;
  [NonSerialized]
  public const int KEYCODE_SLASH = 76;
  [NonSerialized]
  public const int KEYCODE_AT = 77;
  [NonSerialized]
  public const int KEYCODE_NUM = 78;
  [NonSerialized]
  public const int KEYCODE_HEADSETHOOK = 79;
  [NonSerialized]
  public const int KEYCODE_FOCUS = 80;
  /// <summary>
  /// PLUS (81) differs from NUMPAD_ADD (157).
  /// </summary>
  [NonSerialized]
  public const int KEYCODE_PLUS = 81;
  [NonSerialized]
  public const int KEYCODE_MENU = 82;
  [NonSerialized]
  public const int KEYCODE_NOTIFICATION = 83;
  [NonSerialized]
  public const int KEYCODE_SEARCH = 84;
  /// <summary>
  /// The combined MEDIA_PLAY_PAUSE (85) is a separate code from MEDIA_PLAY (126) and MEDIA_PAUSE
  /// (127). The media codes fall into two runs, 85 to 90 and 126 to 130, so one range test cannot
  /// cover them all.
  /// </summary>
  [NonSerialized]
  public const int KEYCODE_MEDIA_PLAY_PAUSE = 85;
  [NonSerialized]
  public const int KEYCODE_MEDIA_STOP = 86;
  [NonSerialized]
  public const int KEYCODE_MEDIA_NEXT = 87;
  [NonSerialized]
  public const int KEYCODE_MEDIA_PREVIOUS = 88;
  [NonSerialized]
  public const int KEYCODE_MEDIA_REWIND = 89;
  [NonSerialized]
  public const int KEYCODE_MEDIA_FAST_FORWARD = 90;
  [NonSerialized]
  public const int KEYCODE_MUTE = 91;
  [NonSerialized]
  public const int KEYCODE_PAGE_UP = 92;
  [NonSerialized]
  public const int KEYCODE_PAGE_DOWN = 93;
  [NonSerialized]
  public const int KEYCODE_PICTSYMBOLS = 94;
  [NonSerialized]
  public const int KEYCODE_SWITCH_CHARSET = 95;
  /// <summary>
  /// The lettered buttons 96 to 110 do not overlap the keyboard letters: BUTTON_A is 96, while
  /// KEYCODE_A is 29.
  /// </summary>
  [NonSerialized]
  public const int KEYCODE_BUTTON_A = 96;
  [NonSerialized]
  public const int KEYCODE_BUTTON_B = 97;
  [NonSerialized]
  public const int KEYCODE_BUTTON_C = 98;
  [NonSerialized]
  public const int KEYCODE_BUTTON_X = 99;
  [NonSerialized]
  public const int KEYCODE_BUTTON_Y = 100;
  [NonSerialized]
  public const int KEYCODE_BUTTON_Z = 101;
  [NonSerialized]
  public const int KEYCODE_BUTTON_L1 = 102;
  [NonSerialized]
  public const int KEYCODE_BUTTON_R1 = 103;
  [NonSerialized]
  public const int KEYCODE_BUTTON_L2 = 104;
  [NonSerialized]
  public const int KEYCODE_BUTTON_R2 = 105;
  [NonSerialized]
  public const int KEYCODE_BUTTON_THUMBL = 106;
  [NonSerialized]
  public const int KEYCODE_BUTTON_THUMBR = 107;
  [NonSerialized]
  public const int KEYCODE_BUTTON_START = 108;
  [NonSerialized]
  public const int KEYCODE_BUTTON_SELECT = 109;
  [NonSerialized]
  public const int KEYCODE_BUTTON_MODE = 110;
  [NonSerialized]
  public const int KEYCODE_ESCAPE = 111;
  [NonSerialized]
  public const int KEYCODE_FORWARD_DEL = 112;
  [NonSerialized]
  public const int KEYCODE_CTRL_LEFT = 113;
  [NonSerialized]
  public const int KEYCODE_CTRL_RIGHT = 114;
  [NonSerialized]
  public const int KEYCODE_CAPS_LOCK = 115;
  [NonSerialized]
  public const int KEYCODE_SCROLL_LOCK = 116;
  [NonSerialized]
  public const int KEYCODE_META_LEFT = 117;
  [NonSerialized]
  public const int KEYCODE_META_RIGHT = 118;
  [NonSerialized]
  public const int KEYCODE_FUNCTION = 119;
  [NonSerialized]
  public const int KEYCODE_SYSRQ = 120;
  [NonSerialized]
  public const int KEYCODE_BREAK = 121;
  [NonSerialized]
  public const int KEYCODE_MOVE_HOME = 122;
  [NonSerialized]
  public const int KEYCODE_MOVE_END = 123;
  [NonSerialized]
  public const int KEYCODE_INSERT = 124;
  [NonSerialized]
  public const int KEYCODE_FORWARD = 125;
  [NonSerialized]
  public const int KEYCODE_MEDIA_PLAY = 126;
  [NonSerialized]
  public const int KEYCODE_MEDIA_PAUSE = 127;
  [NonSerialized]
  public const int KEYCODE_MEDIA_CLOSE = 128;
  [NonSerialized]
  public const int KEYCODE_MEDIA_EJECT = 129;
  [NonSerialized]
  public const int KEYCODE_MEDIA_RECORD = 130;
  /// <summary>
  /// F1 to F12 are consecutive from 131, so Fn is KEYCODE_F1 + (n - 1); F12 is 131 + 11 = 142.
  /// </summary>
  [NonSerialized]
  public const int KEYCODE_F1 = 131;
  [NonSerialized]
  public const int KEYCODE_F2 = 132;
  [NonSerialized]
  public const int KEYCODE_F3 = 133;
  [NonSerialized]
  public const int KEYCODE_F4 = 134;
  [NonSerialized]
  public const int KEYCODE_F5 = 135;
  [NonSerialized]
  public const int KEYCODE_F6 = 136;
  [NonSerialized]
  public const int KEYCODE_F7 = 137;
  [NonSerialized]
  public const int KEYCODE_F8 = 138;
  [NonSerialized]
  public const int KEYCODE_F9 = 139;
  [NonSerialized]
  public const int KEYCODE_F10 = 140;
  [NonSerialized]
  public const int KEYCODE_F11 = 141;
  [NonSerialized]
  public const int KEYCODE_F12 = 142;
  [NonSerialized]
  public const int KEYCODE_NUM_LOCK = 143;
  /// <summary>
  /// Numpad digits run 144 to 153, so numpad digit n is KEYCODE_NUMPAD_0 + n, for example 144 + 9 =
  /// 153. These codes are separate from the top-row digits 7 to 16.
  /// </summary>
  [NonSerialized]
  public const int KEYCODE_NUMPAD_0 = 144;
  [NonSerialized]
  public const int KEYCODE_NUMPAD_1 = 145;
  [NonSerialized]
  public const int KEYCODE_NUMPAD_2 = 146;
  [NonSerialized]
  public const int KEYCODE_NUMPAD_3 = 147;
  [NonSerialized]
  public const int KEYCODE_NUMPAD_4 = 148;
  [NonSerialized]
  public const int KEYCODE_NUMPAD_5 = 149;
  [NonSerialized]
  public const int KEYCODE_NUMPAD_6 = 150;
  [NonSerialized]
  public const int KEYCODE_NUMPAD_7 = 151;
  [NonSerialized]
  public const int KEYCODE_NUMPAD_8 = 152;
  [NonSerialized]
  public const int KEYCODE_NUMPAD_9 = 153;
  /// <summary>
  /// The ten numpad operator and bracket codes follow straight after the numpad digits, filling 154
  /// to 163.
  /// </summary>
  [NonSerialized]
  public const int KEYCODE_NUMPAD_DIVIDE = 154;
  [NonSerialized]
  public const int KEYCODE_NUMPAD_MULTIPLY = 155;
  [NonSerialized]
  public const int KEYCODE_NUMPAD_SUBTRACT = 156;
  [NonSerialized]
  public const int KEYCODE_NUMPAD_ADD = 157;
  [NonSerialized]
  public const int KEYCODE_NUMPAD_DOT = 158;
  [NonSerialized]
  public const int KEYCODE_NUMPAD_COMMA = 159;
  [NonSerialized]
  public const int KEYCODE_NUMPAD_ENTER = 160;
  [NonSerialized]
  public const int KEYCODE_NUMPAD_EQUALS = 161;
  [NonSerialized]
  public const int KEYCODE_NUMPAD_LEFT_PAREN = 162;
  [NonSerialized]
  public const int KEYCODE_NUMPAD_RIGHT_PAREN = 163;
  [NonSerialized]
  public const int KEYCODE_VOLUME_MUTE = 164;
  [NonSerialized]
  public const int KEYCODE_INFO = 165;
  [NonSerialized]
  public const int KEYCODE_CHANNEL_UP = 166;
  [NonSerialized]
  public const int KEYCODE_CHANNEL_DOWN = 167;
  [NonSerialized]
  public const int KEYCODE_ZOOM_IN = 168;
  [NonSerialized]
  public const int KEYCODE_ZOOM_OUT = 169;
  [NonSerialized]
  public const int KEYCODE_TV = 170;
  [NonSerialized]
  public const int KEYCODE_WINDOW = 171;
  [NonSerialized]
  public const int KEYCODE_GUIDE = 172;
  [NonSerialized]
  public const int KEYCODE_DVR = 173;
  [NonSerialized]
  public const int KEYCODE_BOOKMARK = 174;
  [NonSerialized]
  public const int KEYCODE_CAPTIONS = 175;
  [NonSerialized]
  public const int KEYCODE_SETTINGS = 176;
  [NonSerialized]
  public const int KEYCODE_TV_POWER = 177;
  [NonSerialized]
  public const int KEYCODE_TV_INPUT = 178;
  [NonSerialized]
  public const int KEYCODE_STB_POWER = 179;
  [NonSerialized]
  public const int KEYCODE_STB_INPUT = 180;
  [NonSerialized]
  public const int KEYCODE_AVR_POWER = 181;
  [NonSerialized]
  public const int KEYCODE_AVR_INPUT = 182;
  /// <summary>
  /// The four colour codes are consecutive, 183 to 186, in the order red, green, yellow, blue.
  /// </summary>
  [NonSerialized]
  public const int KEYCODE_PROG_RED = 183;
  [NonSerialized]
  public const int KEYCODE_PROG_GREEN = 184;
  [NonSerialized]
  public const int KEYCODE_PROG_YELLOW = 185;
  [NonSerialized]
  public const int KEYCODE_PROG_BLUE = 186;
  [NonSerialized]
  public const int KEYCODE_APP_SWITCH = 187;
  /// <summary>
  /// The numbered buttons run 188 to 203, so BUTTON_n is KEYCODE_BUTTON_1 + (n - 1); BUTTON_16 is
  /// 188 + 15 = 203.
  /// </summary>
  [NonSerialized]
  public const int KEYCODE_BUTTON_1 = 188;
  [NonSerialized]
  public const int KEYCODE_BUTTON_2 = 189;
  [NonSerialized]
  public const int KEYCODE_BUTTON_3 = 190;
  [NonSerialized]
  public const int KEYCODE_BUTTON_4 = 191;
  [NonSerialized]
  public const int KEYCODE_BUTTON_5 = 192;
  [NonSerialized]
  public const int KEYCODE_BUTTON_6 = 193;
  [NonSerialized]
  public const int KEYCODE_BUTTON_7 = 194;
  [NonSerialized]
  public const int KEYCODE_BUTTON_8 = 195;
  [NonSerialized]
  public const int KEYCODE_BUTTON_9 = 196;
  [NonSerialized]
  public const int KEYCODE_BUTTON_10 = 197;
  [NonSerialized]
  public const int KEYCODE_BUTTON_11 = 198;
  [NonSerialized]
  public const int KEYCODE_BUTTON_12 = 199;
  [NonSerialized]
  public const int KEYCODE_BUTTON_13 = 200;
  [NonSerialized]
  public const int KEYCODE_BUTTON_14 = 201;
  [NonSerialized]
  public const int KEYCODE_BUTTON_15 = 202;
  [NonSerialized]
  public const int KEYCODE_BUTTON_16 = 203;
  [NonSerialized]
  public const int KEYCODE_LANGUAGE_SWITCH = 204;
  [NonSerialized]
  public const int KEYCODE_MANNER_MODE = 205;
  [NonSerialized]
  public const int KEYCODE_3D_MODE = 206;
  [NonSerialized]
  public const int KEYCODE_CONTACTS = 207;
  [NonSerialized]
  public const int KEYCODE_CALENDAR = 208;
  [NonSerialized]
  public const int KEYCODE_MUSIC = 209;
  [NonSerialized]
  public const int KEYCODE_CALCULATOR = 210;
  [NonSerialized]
  public const int KEYCODE_ZENKAKU_HANKAKU = 211;
  [NonSerialized]
  public const int KEYCODE_EISU = 212;
  [NonSerialized]
  public const int KEYCODE_MUHENKAN = 213;
  [NonSerialized]
  public const int KEYCODE_HENKAN = 214;
  [NonSerialized]
  public const int KEYCODE_KATAKANA_HIRAGANA = 215;
  [NonSerialized]
  public const int KEYCODE_YEN = 216;
  [NonSerialized]
  public const int KEYCODE_RO = 217;
  [NonSerialized]
  public const int KEYCODE_KANA = 218;
  [NonSerialized]
  public const int KEYCODE_ASSIST = 219;
  [NonSerialized]
  public const int KEYCODE_BRIGHTNESS_DOWN = 220;
  /// <summary>
  /// BRIGHTNESS_UP at 221 is the largest value among the KEYCODE_ constants.
  /// </summary>
  [NonSerialized]
  public const int KEYCODE_BRIGHTNESS_UP = 221;
  [NonSerialized]
  public const int MAX_KEYCODE = 84;
}
