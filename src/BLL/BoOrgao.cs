/*
 * Business layer for EmpregadorOrgao records; every method creates a new DispatcherOrgao and
 * forwards to it. Inserts and updates either take a prepared object or build one from separate
 * fields. Only AlterarCNPJ changes its input, passing the CNPJ through a formatter before it is
 * stored.
 */
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;
using static IXTEREN.Consig.DML.TiposConsig;
using IXTEREN.Util;
using System;

namespace IXTEREN.Consig.BLL
{
    public class BoOrgao
    {
        /// <summary>
        /// Accepts a ready EmpregadorOrgao and returns the code from DispatcherOrgao.IncluirOrgao;
        /// the overload below builds the same kind of object from separate values.
        /// </summary>
        public int IncluirOrgao(EmpregadorOrgao pOrgao)
        {
            DispatcherOrgao _dispatcherOrgao = new DispatcherOrgao();

            return _dispatcherOrgao.IncluirOrgao(pOrgao);
        }

        /// <summary>
        /// Links the new record to its employer through pCodigoEmpregador; the CNPJ is stored as
        /// passed, without the formatting AlterarCNPJ applies.
        /// </summary>
        public int IncluirOrgao(int pCodigoEmpregador, string pNomeOrgao, string pCodigoExterno, string pCodigoAverbacao, string pCodigoExternoRetencao, string pCNPJ)
        {
            DispatcherOrgao _dispatcherOrgao = new DispatcherOrgao();
            EmpregadorOrgao _orgao = new EmpregadorOrgao();

            _orgao.CodigoEmpregador = pCodigoEmpregador;
            _orgao.NomeOrgao = pNomeOrgao;
            _orgao.CodigoExterno = pCodigoExterno;
            _orgao.CodigoAverbacao = pCodigoAverbacao;
            _orgao.CodigoExternoRetencao = pCodigoExternoRetencao;
            _orgao.CNPJ = pCNPJ;

            return _dispatcherOrgao.IncluirOrgao(_orgao);
        }

        public void AlterarOrgao(int pCodigoOrgao, string pNomeOrgao, string pCodigoExterno, string pCodigoAverbacao, string pCodigoExternoRetencao, string pCNPJ)
        {
            DispatcherOrgao _dispatcherOrgao = new DispatcherOrgao();
            EmpregadorOrgao _orgao = new EmpregadorOrgao();

            // The model holds the code as a string, so the int argument is converted, e.g. 42
            // becomes "42".
            _orgao.Codigo = Convert.ToString(pCodigoOrgao);
            _orgao.NomeOrgao = pNomeOrgao;
            _orgao.CodigoExterno = pCodigoExterno;
            _orgao.CodigoAverbacao = pCodigoAverbacao;
            _orgao.CodigoExternoRetencao = pCodigoExternoRetencao;
            _orgao.CNPJ = pCNPJ;

            _dispatcherOrgao.AlterarOrgao(_orgao);
        }

        /// <summary>
        /// The raw CNPJ goes through CpfCNPJ.FormataCpfCNPJ as a CNPJ first, so this path stores
        /// the formatter's output rather than the caller's text.
        /// </summary>
        public void AlterarCNPJ(int pCodigoOrgao, string pCNPJ)
        {
            DispatcherOrgao _dispatcherOrgao = new DispatcherOrgao();
            _dispatcherOrgao.AlterarCNPJ(pCodigoOrgao, CpfCNPJ.FormataCpfCNPJ(pCNPJ, CpfCNPJ.TipoCPFCNPJ.CNPJ));
        }

        /// <summary>
        /// Lists the employer's records that are in the given situation.
        /// </summary>
        public EmpregadorOrgaos ConsultarOrgao_ListaEmpregador(int pCodigoEmpregador, TiposConsig.TipoSituacao pTipoSituacao)
        {
            DispatcherOrgao _dispatcherOrgao = new DispatcherOrgao();

            return _dispatcherOrgao.ConsultarOrgao_ListaEmpregador(pCodigoEmpregador, pTipoSituacao);
        }

        public EmpregadorOrgao ConsultarOrgao(int pCodigoOrgao)
        {
            DispatcherOrgao _dispatcherOrgao = new DispatcherOrgao();

            return _dispatcherOrgao.ConsultarOrgao(pCodigoOrgao);
        }

        /// <summary>
        /// Looks up the external code within one employer and returns a collection, while
        /// ConsultarOrgao_CodigoExternoRetencao below searches without an employer and returns a
        /// single EmpregadorOrgao.
        /// </summary>
        public EmpregadorOrgaos ConsultarOrgao_CodigoExterno(int pCodigoEmpregador, string pCodigoExterno)
        {
            DispatcherOrgao _dispatcherOrgao = new DispatcherOrgao();

            return _dispatcherOrgao.ConsultarOrgao_CodigoExterno(pCodigoEmpregador, pCodigoExterno);
        }

        public EmpregadorOrgao ConsultarOrgao_CodigoExternoRetencao(string pCodigoExternoRetencao)
        {
            DispatcherOrgao _dispatcherOrgao = new DispatcherOrgao();

            return _dispatcherOrgao.ConsultarOrgao_CodigoExternoRetencao(pCodigoExternoRetencao);
        }

        public EmpregadorOrgaos ConsultarOrgaoCodAverb(int pCodigoEmpregador, string pCodigoAverbacao)
        {
            DispatcherOrgao _dispatcherOrgao = new DispatcherOrgao();

            return _dispatcherOrgao.ConsultarOrgaoCodAverb(pCodigoEmpregador, pCodigoAverbacao);
        }

        public void AlterarStatus(int pCodigoOrgao, TipoSituacao pStatus)
        {
            DispatcherOrgao _dispatcherOrgao = new DispatcherOrgao();

            _dispatcherOrgao.AlterarStatus(pCodigoOrgao, pStatus);
        }

        public string ConsultarDescricaoOrgao(int pCodigoOrgao)
        {
            DispatcherOrgao _dispatcherOrgao = new DispatcherOrgao();

            return _dispatcherOrgao.ConsultarDescricaoOrgao(pCodigoOrgao);
        }
    }
}
