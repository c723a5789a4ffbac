/// <summary>
/// Picture quality steps of QualityMgr, 0 (all shown) to 8 (nothing extra shown); QualityMgr
/// raises the step while the frame rate is low. Each named part is shown while the current step
/// is below its own: the pet's effects below quality_effect7_pet, other effects below
/// quality_effect5, the wing below wing, weapon and mount below their step.
/// </summary>
public enum Quality
{
    all = 0,
    IDEAL_HIGH = 1,
    HIGH = 2,
    quality_effect7_pet = 3,
    MIDDLE = 4,
    quality_effect5 = 5,
    MIDDLE_DOWN = 5,
    wing = 6,
    weapon = 7,
    mount = 7,
    LOW = 8,
    none = 8,
}
