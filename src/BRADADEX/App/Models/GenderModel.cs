/*
 * Pairs a gender's single-character id with its description.
 */
namespace BRADADEX.App.Models
{
    public class GenderModel
    {
        public char GenderId { get; set; }
        public string GenderDesc { get; set; }
    }
}
