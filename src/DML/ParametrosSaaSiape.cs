/*
 * Bundles two parallel sets of URL, user and password strings, told apart by their SAASiape and
 * SAAExercito suffixes, all null until assigned.
 */
using IXTEREN.Acesso.DML;

namespace IXTEREN.Consig.DML
{
    public class ParametrosSaaSiape
    {
        public string URLSAASiape { get; set; }
        public string UsuarioSAASiape { get; set; }
        public string SenhaSAASiape { get; set; }

        public string URLSAAExercito { get; set; }
        public string UsuarioSAAExercito { get; set; }
        public string SenhaSAAExercito { get; set; }

        public ParametrosSaaSiape()
        {
        }
    }
}
