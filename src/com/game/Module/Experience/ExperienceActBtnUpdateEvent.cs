/*
 * Carries an activity-button update: an integer type paired with an on/off state.
 */
namespace com.game.module.Experience
{
    public class ExperienceActBtnUpdateEvent
    {
        public int type;
        public bool state;

        public ExperienceActBtnUpdateEvent(int type, bool state)
        {
            this.type = type;
            this.state = state;
        }
    }
}
