/*
 * Holds one to-do entry as a serializable data contract: an identifier, a category that starts as
 * Reservations, a description and notes.
 */
using System;
using System.Runtime.Serialization;

namespace Velsatro
{
    [Serializable]
    [DataContract]
    public class _ToDoListItem
    {
        [DataMember] public Guid Identifier = Guid.Empty;
        [DataMember] public EnumToDoCategory Category = EnumToDoCategory.Reservations;
        [DataMember] public string Description = String.Empty;
        [DataMember] public string Notes = String.Empty;
    } // class _ToDoListItem

} // namespace Velsatro
