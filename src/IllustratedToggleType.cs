/// <summary>
/// Monster book categories, the toggles of the handbook and bag views; a book's category is the
/// hundreds part of its id (SysMonsterBookBase.type). ShowAll is the last and sizes the arrays.
/// </summary>
public enum IllustratedToggleType
{
    Wind = 1,
    Ground = 2,
    Fire = 3,
    Water = 4,
    ShowAll = 5
}
