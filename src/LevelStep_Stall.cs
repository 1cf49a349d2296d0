/*
 * Defines a level step that counts as accomplished whenever the stall alarm is not raised, plus a
 * factory that wires in the stall message and two localized solicit messages.
 */
using UnityEngine;


public class LevelStep_Stall : LevelStep
{

    public LevelStep_Stall(TextMessageEntity _message, string _tutorialControlName, string _tutorialVerb, TextMessagePool _solicitMessagesPool)
        : base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool) { }



    /// <summary>
    /// Reads the alarm manager on each call, so the result turns false again if a stall starts
    /// later.
    /// </summary>
    public override bool isAccomplished()
    {
        return !GUI_Alarm_Manager.instance.isInAlarm(GUI_Alarm_Manager.ALR_STALL);
    }

    public static LevelStep_Stall getWithDefaultMessages()
    {
        return new LevelStep_Stall(
            TextMessageEntity.CreateLocalized("msg_mss_stall", TextMessageEntity.Expression.Normal),
            null,
            null,
            new TextMessagePool(
                5,
                new TextMessageEntity[2] {
                    TextMessageEntity.CreateLocalized("msg_mss_stall_sol1", TextMessageEntity.Expression.Normal),
                    TextMessageEntity.CreateLocalized("msg_mss_stall_sol2", TextMessageEntity.Expression.Normal),
                }
            )
        );
    }
}
