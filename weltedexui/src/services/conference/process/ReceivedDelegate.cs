/*
 * Declares two parameterless void callbacks, one for participants and one for sessions.
 */
namespace weltedex.ui.services.conference.process
{
    public delegate void ParticipantsReceivedHandler();

    public delegate void SessionReceivedHandler();
}
