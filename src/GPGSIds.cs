using UnityEngine;

/// <summary>
/// Clase construida a partir de los archivos de google play para poder
/// acceder a las claves que permiten desbloquear los trofeos y los
/// objetos online
/// </summary>
public static class GPGSIds
{
    /// <summary>
    /// Constants are compiled into every caller, so changing one requires recompiling users.
    /// </summary>
    public const string achievement_playgame__100 = "ACHIEVEMENT_ID_PLACEHOLDER";
    public const string leaderboard_rank = "LEADERBOARD_ID_PLACEHOLDER";
}
