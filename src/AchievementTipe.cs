/// <summary>
/// The counters AchivementChecker.SetValue adds to or sets.
/// </summary>
public enum AchievementTipe
{
    /// <summary>
    /// Values are implicit from 0 in declaration order (Vinto_X_Sfide is 0, CompletaTurorial is
    /// 29), so inserting, removing or reordering a member renumbers every member after it.
    /// </summary>
    Vinto_X_Sfide,
    /// <summary>
    /// Each base counter down to Esegui_X_Manutenzioni is followed by its _acog, _tele and _iron
    /// forms in that order; the last two members have no such forms.
    /// </summary>
    Vinto_X_Sfide_acog,
    Vinto_X_Sfide_tele,
    Vinto_X_Sfide_iron,
    Vinto_X_Sfide_Consecutive,
    Vinto_X_Sfide_Consecutive_acog,
    Vinto_X_Sfide_Consecutive_tele,
    Vinto_X_Sfide_Consecutive_iron,
    Vinto_X_Sfide_con_Z_Scarto,
    Vinto_X_Sfide_con_Z_Scarto_acog,
    Vinto_X_Sfide_con_Z_Scarto_tele,
    Vinto_X_Sfide_con_Z_Scarto_iron,
    Vinto_X_Sfide_Scenario_Y,
    Vinto_X_Sfide_Scenario_Y_acog,
    Vinto_X_Sfide_Scenario_Y_tele,
    Vinto_X_Sfide_Scenario_Y_iron,
    Centri_X,
    Centri_X_acog,
    Centri_X_tele,
    Centri_X_iron,
    Sblocca_X_Armi,
    Sblocca_X_Armi_acog,
    Sblocca_X_Armi_tele,
    Sblocca_X_Armi_iron,
    Esegui_X_Manutenzioni,
    Esegui_X_Manutenzioni_acog,
    Esegui_X_Manutenzioni_tele,
    Esegui_X_Manutenzioni_iron,
    Raggiungi_Il_Livello_X,
    CompletaTurorial
}
