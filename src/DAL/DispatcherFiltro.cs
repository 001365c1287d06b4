/*
 * Reads and writes a user's saved filters through four stored procedures, passing positional
 * object arrays to AcessoTabelasJD. ConsultarFiltro maps each row of the first returned table into
 * a Filtro and converts the stored filter type back with TiposConsig.ConverterTipoFiltro. The
 * three write methods only execute their procedure and read nothing back from the array.
 */
using System;
using System.Data;
using IXTEREN.Util.DAL;
using IXTEREN.Util.Tipos;
using IXTEREN.Util.DML;
using IXTEREN.Consig.DML;
using IXTEREN.Modelos.QITech.Api;
using IXTEREN.Consig.DAL;
using IXTEREN.Acesso.DAL;

namespace IXTEREN.Consig.DAL
{
    internal class DispatcherFiltro: DispatcherBaseJD
    {
        #region CONSTANTES
       
        private const string PROC_FILTRO_CONSULTAR = "IXTEREN_SP_FILTRO_CONSULTAR";
        private const string PROC_FILTRO_ALTERAR = "IXTEREN_SP_FILTRO_ALTERAR";
        private const string PROC_FILTRO_INCLUIR = "IXTEREN_SP_FILTRO_INCLUIR";
        private const string PROC_FILTRO_EXCLUIR = "IXTEREN_SP_FILTRO_EXCLUIR";

        #endregion

        #region AcessoTabelasJD
        /// <summary>
        /// The class holds no fields besides its constants, so this constructor has nothing to set.
        /// </summary>
        public DispatcherFiltro(){

        }
        #endregion

        /// <summary>
        /// Consulta os filtro do usuário nas dentro de uma lista de objetos
        /// </summary>
        /// <param name="pCodigoUsuario">Código de usuário</param>
        /// <returns>Lista de filtros encontratado</returns>
        public Filtros ConsultarFiltro(int pCodigoUsuario, IXTEREN.Consig.DML.TiposConsig.TipoFiltro pTipoFiltro)
        {
            // The filter type is converted by ConverterTipoFiltro before it is sent. Rows come
            // back with an integer FITPFILTRO, which goes through the opposite overload.
            object[] conteudo =
            {
                    pCodigoUsuario,
                    TiposConsig.ConverterTipoFiltro( pTipoFiltro )
            };

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_FILTRO_CONSULTAR, ref conteudo);

            Filtros filtros = null;

            // No rows gives null, not an empty Filtros, so callers must test for null.
            if ( ds.Tables[0].Rows.Count > 0)
            {
                filtros = new Filtros();

                foreach ( DataRow dr in ds.Tables[0].Rows )
                {
                    // Every column is read directly, so each must be present in the result. A
                    // DBNull in the integer or date columns makes Convert throw.
                    filtros.Add( new Filtro
                    {
                        Codigo = Convert.ToInt32( dr["FICOD"]),
                        Filtros = Convert.ToString( dr["FIFILTRO"]),
                        Tipo = TiposConsig.ConverterTipoFiltro( Convert.ToInt32( dr["FITPFILTRO"]) ),
                        Titulo = Convert.ToString( dr["FITITULO"]),
                        CodigoUsuario = Convert.ToInt32( dr["FIUSUCAD"]),
                        DataCadastro = Convert.ToDateTime( dr["FIDTCAD"] )
                    });
                }
            }

            return filtros;
        }

        /// <summary>
        /// Altera o título e os filtros de um filtro do usuário
        /// </summary>
        /// <param name="pFiltro">Objeto referente ao filtro</param>
        public void AlterarFiltro(Filtro pFiltro)
        {
            // Only the code, title and filter text are sent; this call does not send the type,
            // user or creation date.
            object[] conteudo =
            {
                    pFiltro.Codigo,
                    pFiltro.Titulo,
                    pFiltro.Filtros
            };

            AcessoTabelasJD.ExecutarRequisicao(PROC_FILTRO_ALTERAR, ref conteudo);
        }

        /// <summary>
        /// Incluir filtro na tabela
        /// </summary>
        /// <param name="pFiltro">Objeto referente ao filtro</param>
        public void IncluirFiltro(Filtro pFiltro)
        {
            // No code is sent. DataCadastro is taken from the object as the caller set it, with no
            // default here.
            object[] conteudo =
            {
                    pFiltro.Titulo,    
                    pFiltro.Tipo,
                    pFiltro.Filtros,
                    pFiltro.CodigoUsuario,
                    pFiltro.DataCadastro
            };

            AcessoTabelasJD.ExecutarRequisicao(PROC_FILTRO_INCLUIR, ref conteudo);
        }

        /// <summary>
        /// Excluir filtro na tabela
        /// </summary>
        /// <param name="pFiltro">Objeto referente ao filtro</param>
        public void ExcluirFiltro(Filtro pFiltro)
        {
            // The code alone identifies the filter; no other property of pFiltro is sent.
            object[] conteudo =
            {
                    pFiltro.Codigo
            };

            AcessoTabelasJD.ExecutarRequisicao(PROC_FILTRO_EXCLUIR, ref conteudo);
        }
	}
}
