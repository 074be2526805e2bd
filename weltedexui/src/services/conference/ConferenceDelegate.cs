/*
 * Declares ParticipantInvokeHandler, a parameterless callback type that returns nothing.
 */
namespace weltedex.ui.services.conference
{
    public delegate void ParticipantInvokeHandler();   
}
