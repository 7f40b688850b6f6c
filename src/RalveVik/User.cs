/*
 * Holds a user's name, id and three integer counters as public fields.
 */
namespace RalveVik
{
    class User
    {
      public string name;
      public int liked;
      public int banned;
      public int played;
      public long id;
        
    }
}
