/*
 * Holds the areas to censor on an ID image, keyed by Id, issuing state code and ID type. Each of
 * ten regions takes four ints, two corner points (x1,y1) and (x2,y2). They are portrait, sex,
 * small image, other1, other2 and otherImage3 through otherImage7. Int fields default to 0, so any
 * region that is never set reads as all zeros.
 */
using System;
namespace DaldaLor.Code.NewModels
{
    using System;

    public class CensorImageModel
    {
        public Guid Id { get; set; }
        public string issuingStateCode { get; set; }

        public string IdType { get; set; }
        /// <summary>
        /// Portrait region: Startx1/Starty1 is one corner and Endx2/Endy2 the opposite corner.
        /// </summary>
        public int portraitStartx1 { get; set; }

        public int portraitStarty1 { get; set; }

        public int portraitEndx2 { get; set; }

        public int portraitEndy2 { get; set; }

        /// <summary>
        /// Sex field region, using the same Start/End corner layout as the portrait.
        /// </summary>
        public int sexStartx1 { get; set; }
        public int sexStarty1 { get; set; }
        public int sexEndx2 { get; set; }
        public int sexEndy2 { get; set; }
        public int smallImageStartx1 { get; set; }
        public int smallImageStarty1 { get; set; }

        public int smallImageEndx2 { get; set; }

        public int smallImageEndy2 { get; set; }

        /// <summary>
        /// The other1 and other2 regions keep the Start/End naming.
        /// </summary>
        public int other1ImageStartx1 { get; set; }

        public int other1ImageStarty1 { get; set; }

        public int other1ImageEndx2 { get; set; }

        public int other1ImageEndy2 { get; set; }

        public int other2ImageStartx1 { get; set; }

        public int other2ImageStarty1 { get; set; }

        public int other2ImageEndx2 { get; set; }

        public int other2ImageEndy2 { get; set; }

        /// <summary>
        /// From region 3 on, the names drop Start/End, but x1/y1 and x2/y2 are still the two
        /// corners.
        /// </summary>
        public int otherImage3x1 { get; set; }

        public int otherImage3y1 { get; set; }

        public int otherImage3x2 { get; set; }
        public int otherImage3y2 { get; set; }
        public int otherImage4x1 { get; set; }
        public int otherImage4y1 { get; set; }

        public int otherImage4x2 { get; set; }

        public int otherImage4y2 { get; set; }

        public int otherImage5x1 { get; set; }

        public int otherImage5y1 { get; set; }

        public int otherImage5x2 { get; set; }

        public int otherImage5y2 { get; set; }

        public int otherImage6x1 { get; set; }

        public int otherImage6y1 { get; set; }

        public int otherImage6x2 { get; set; }

        public int otherImage6y2 { get; set; }

        public int otherImage7x1 { get; set; }
        public int otherImage7y1 { get; set; }
        public int otherImage7x2 { get; set; }
        public int otherImage7y2 { get; set; }
    }

}
