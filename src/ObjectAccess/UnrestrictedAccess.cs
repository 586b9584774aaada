/*
 * Strategy whose check never throws and whose Valid always reads true.
 */
namespace torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess
{
    public class UnrestrictedAccess : IAccessableStrategy
    {
        /// <summary>
        /// The setter discards the value, so invalidating such an object has no effect.
        /// </summary>
        public bool Valid { get => true; set { } }

        public void CheckAccessability()
        {
            /*DO NOTHING*/
        }
    }
}
