using System;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Caching rule for one known error. It sets the days of the week and the number of minutes for
    /// which the outcome of a failed query is reused.
    /// </summary>
    [Serializable]
    public class QiTechMapaErroCache
    {
        ///<summary>ID do Mapa de Erro Cache.</summary>
        public int ID { get; set; }

        ///<summary>Erro a ser tratado.</summary>
        public string Erro { get; set; }

        ///<summary>Descrição do Erro a ser tratado.</summary>
        public string Descricao { get; set; }

        ///<summary>Habilita Cachê.</summary>
        public bool HabilitaCache { get; set; }

        ///<summary>Dias de Cachê (lista dos dias da semana).</summary>
        public string CacheDias { get; set; }

        ///<summary>Minutos de Cachê.</summary>
        public double CacheMinutos { get; set; }
    }
}
