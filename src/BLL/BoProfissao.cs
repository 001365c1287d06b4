/*
 * Looks up, inserts and lists professions by passing each call to one dispatcher field. The public
 * constructor creates that dispatcher, and the internal constructor lets a caller supply one. The
 * internal methods hold the behaviour. The explicit interface members at the end only forward to
 * them, so interface callers and internal callers take the same path. Inserting checks the
 * occupation nature against its enum before the dispatcher is reached.
 */
using IXTEREN.Consig.DAL;
using static IXTEREN.Consig.DML.TiposConsig;
using IXTEREN.Consig.Interfaces.Models;
using IXTEREN.Consig.Interfaces.Services;
using IXTEREN.Padrao.Exceptions;
using System;

namespace IXTEREN.Consig.BLL
{
    /// <summary>
    /// The class implements the same dispatcher interface that it wraps, so it can be used wherever
    /// that interface is expected.
    /// </summary>
    public class BoProfissao : IProfissaoService, IDispatcherProfissoes
    {
        private readonly IDispatcherProfissoes _dspProfissoes;

        public BoProfissao() : this(new DispatcherProfissoes()) { }
        /// <summary>
        /// Any dispatcher implementation can be passed here, which lets the data access be replaced
        /// without changing the methods below.
        /// </summary>
        internal BoProfissao(IDispatcherProfissoes dispatcherProfissoes)
        {
            _dspProfissoes = dispatcherProfissoes;
        }

        /// <summary>
        /// Carregar uma Profissão da Ocupacao.
        /// </summary>
        internal IProfissao Consultar(int pIdProfissao)
        {
            return _dspProfissoes.Consultar(pIdProfissao);
        }

        internal IProfissao ConsultarPorIdExterno(string pIdExterno)
        {
            return _dspProfissoes.ConsultarPorIdExterno(pIdExterno);
        }

        /// <summary>
        /// Inclui uma nova profissão ao sitema
        /// </summary>
        internal int IncluirProfissao(NaturezaOcupacao pNaturezaOcupacao, string pDescricao, string pCodigo = "", string pIdExterno = "")
        {
            // Casts the enum to int and reuses the integer overload, so both overloads go through
            // the same validation.
            return IncluirProfissao((int)pNaturezaOcupacao, pDescricao, pCodigo, pIdExterno);
        }

        /// <summary>
        /// Inclui uma nova profissão ao sitema
        /// </summary>
        internal int IncluirProfissao(int pNaturezaOcupacao, string pDescricao, string pCodigo = "", string pIdExterno = "")
        {
            // An integer that matches no NaturezaOcupacao member is rejected here with a warning
            // exception, and the dispatcher is never called.
            if (!Enum.IsDefined(typeof(NaturezaOcupacao), pNaturezaOcupacao))
            {
                throw new MsgWarningException("Natureza da ocupação inválida");
            }

            return _dspProfissoes.IncluirProfissao(pNaturezaOcupacao, pDescricao, pCodigo, pIdExterno);
        }

        /// <summary>
        /// Obtém uma lista de profissões de acordo com a natureza da ocupação.
        /// </summary>
        /// <param name="pNaturezaOcupacao">Natureza da ocupação</param>
        /// <returns>Lista de profissões</returns>
        internal IProfissoes ObterListaDeProfissao(NaturezaOcupacao pNaturezaOcupacao)
        {
            return _dspProfissoes.ObterListaDeProfissao(pNaturezaOcupacao);
        }

        #region Interfaces Implementation

        IProfissao IDispatcherProfissoes.Consultar(int pIdProfissao)
        {
            return this.Consultar(pIdProfissao);
        }

        IProfissao IDispatcherProfissoes.ConsultarPorIdExterno(string pIdExterno)
        {
            return this.ConsultarPorIdExterno(pIdExterno);
        }

        int IProfissaoService.IncluirProfissao(NaturezaOcupacao pNaturezaOcupacao, string pDescricao, string pCodigo, string pIdExterno)
        {
            return this.IncluirProfissao(pNaturezaOcupacao, pDescricao, pCodigo, pIdExterno);
        }

        /// <summary>
        /// Routes through this.IncluirProfissao rather than straight to the dispatcher, so
        /// interface callers also get the enum check.
        /// </summary>
        int IDispatcherProfissoes.IncluirProfissao(int pNaturezaOcupacao, string pDescricao, string pCodigo, string pIdExterno)
        {
            return this.IncluirProfissao(pNaturezaOcupacao, pDescricao, pCodigo, pIdExterno);
        }

        IProfissoes IDispatcherProfissoes.ObterListaDeProfissao(NaturezaOcupacao pNaturezaOcupacao)
        {
            return this.ObterListaDeProfissao(pNaturezaOcupacao);
        }
        #endregion Interfaces Implementation
    }
}
