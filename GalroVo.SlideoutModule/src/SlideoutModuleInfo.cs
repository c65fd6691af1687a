/*
 * Carries one content record for a module and language; the controller builds it by hand for
 * import and lets CBO fill it from a data reader for reads.
 */
namespace GalroVo.SlideoutModule
{
    public class SlideoutModuleInfo
    {
        public SlideoutModuleInfo()
        {
        }

        #region private field

        private int _ModuleId;
        private string _Content;
        private int _SlideoutModuleId;
        private string _Language;
        #endregion

        #region public property

        public int ModuleId
        {
            get { return _ModuleId; }
            set { _ModuleId = value; }
        }

        public string Content
        {
            get { return _Content; }
            set { _Content = value; }
        }
        /// <summary>
        /// The controller never sets or reads this value, so it stays zero on records built for
        /// import.
        /// </summary>
        public int SlideoutModuleId
        {
            get { return _SlideoutModuleId; }
            set { _SlideoutModuleId = value; }
        }

        public string Language
        {
            get { return _Language; }
            set { _Language = value; }
        }
        #endregion
    }
}
