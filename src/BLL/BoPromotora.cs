using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;
using static IXTEREN.Consig.DML.TiposConsig;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Util.BLL;
using IXTEREN.Util.DML;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NLog;

namespace IXTEREN.Consig.BLL
{
    /// <summary>
    /// Métodos da camada de Negócio para o módulo de Promotoras.
    /// </summary>
    public class BoPromotora : IBoCmssPromotora, IExtrairDadosCSV
    {
        /// <summary>
        /// One logger for the whole class, used only to trace the financing-table copy.
        /// </summary>
        private static readonly Logger _Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Método para retornar promotora
        /// </summary>
        /// <param name="pCodigoPromotora">Codigo para pesquisa</param>
        /// <returns>A promotora</returns>
        public Promotora ConsultarPromotora_Codigo(int pCodigoPromotora)
        {
            DispatcherPromotora dp = new DispatcherPromotora();
            return dp.ConsultarPromotora_Codigo(pCodigoPromotora);
        }

        /// <summary>
        /// Método para retornar promotora
        /// </summary>
        /// <param name="pCodigoPromotora">Codigo para pesquisa</param>
        /// <returns>A descrição da promotora</returns>
        public string ConsultarDescricaoPromotora(int pCodigoPromotora)
        {
            DispatcherPromotora dp = new DispatcherPromotora();
            return dp.ConsultarDescricaoPromotora(pCodigoPromotora);
        }

        /// <summary>
        /// Método para retornar promotora pelo código externo
        /// </summary>
        /// <param name="pCodigoExterno">Codigo para pesquisa</param>
        /// <returns>A promotora</returns>
        public Promotora ConsultarPromotora_CodigoExterno(string pCodigoExterno)
        {
            DispatcherPromotora dp = new DispatcherPromotora();
            return dp.ConsultarPromotora_CodigoExterno(pCodigoExterno);
        }

        public Promotora ConsultarPromotora_CodigoExternoRetencao(string pCodigoExternoRetencao)
        {
            DispatcherPromotora dspProm = new DispatcherPromotora();
            return dspProm.ConsultarPromotora_CodigoExternoRetencao(pCodigoExternoRetencao);
        }

        /// <summary>
        /// Método para retornar as promotoras de acordo com o CNPJ
        /// </summary>
        /// <param name="pCNPJ">Codigo do CNPJ</param>
        /// <returns>A promotora</returns>
        public Promotoras ConsultarPromotora_CNPJ(string pCNPJ)
        {
            DispatcherPromotora dp = new DispatcherPromotora();
            return dp.ConsultarPromotora_CNPJ(pCNPJ);
        }

        /// <summary>
        /// Método para retornar as promotoras de acordo com o usuario
        /// </summary>
        /// <param name="pLoginUsuario">Login do usuario</param>
        /// <returns>As Promotoras</returns>
        public Promotoras ConsultarPromotora_Usuario(int pCodigoMatriz, string pLoginUsuario, TipoSituacao pSituacao)
        {
            DispatcherPromotora dp = new DispatcherPromotora();
            return dp.ConsultarPromotora_Usuario(pCodigoMatriz, pLoginUsuario, pSituacao);
        }

        /// <summary>
        /// Método para retornar a promotora pela loja
        /// </summary>
        /// <param name="pCodigoLoja">Codigo da loja</param>
        /// <returns>A promotora</returns>
        public Promotora ConsultarPromotora_Loja(int pCodigoLoja)
        {
            DispatcherPromotora dp = new DispatcherPromotora();
            return dp.ConsultarPromotora_Loja(pCodigoLoja);
        }

        /// <summary>
        /// Método para inclusão de uma promotora
        /// </summary>
        /// <param name="pCodigoMatriz">Codigo da promotora a que pertence</param>
        /// <param name="pNomePromotora">Nome da promotora</param>
        /// <param name="pCNPJ">CNPJ</param>
        /// <param name="pCEP">CEP</param>
        /// <param name="pLogradouro">Logradouro</param>
        /// <param name="pNumeroLogradouro">Numero do logradouro</param>
        /// <param name="pComplemento">Complemento</param>
        /// <param name="pBairro">Bairro</param>
        /// <param name="pCidade">Cidade</param>
        /// <param name="pUF">Estado (UF)</param>
        /// <param name="pDDDCom">DDD comercial</param>
        /// <param name="pTelefoneCOM">Telefone comercial</param>
        /// <param name="pDDDCel">DDD Celular</param>
        /// <param name="pTelefoneCEL">Telefone Celular</param>
        /// <param name="pEmail">E-mail</param>
        /// <param name="pValorMeta">Valor da meta da promotora</param>
        /// <param name="pBanco">Numero do Banco</param>
        /// <param name="pAgencia">Numero da Agência</param>
        /// <param name="pConta">Numero da conta</param>
        /// <param name="pContaDV">DV da conta</param>
        /// <param name="pLoginCadastro">Usuario que está realizando o cadastro</param>
        /// <param name="pGerenteResponsavel">Nome do Gerente</param>
        /// <param name="pUrlWebHook">Url do WebHook Promotora|Tabela|Parceiro</param>
        /// <param name="pApiKey">APIKey do WebHook Promotora|Tabela|Parceiro</param>
        /// <param name="pUrlWebHook2">Url do WebHook Contrato</param>
        /// <param name="pApiKey2">APIKey do WebHook Contrato</param>
        public int IncluirPromotora(string pCodigoMatriz, string pNomePromotora, string pCNPJ, string pCEP, string pLogradouro, string pNumeroLogradouro, string pComplemento, string pBairro, string pCidade, string pUF, string pDDDCom, string pTelefoneCOM, string pDDDCel, string pTelefoneCEL, List<string> pEmail, double pValorMeta, string pCodigoExterno, string pCodigoBancoRetencao, bool pRetencao, bool pSubstabelecido, string pBanco, string pAgencia, string pConta, string pContaDV, string pLoginCadastro, string pGerenteResponsavel, string pUrlWebHook, string pApiKey, string pUrlWebHook2, string pApiKey2, string pCodigoPromotoraCopiaVinculos)
        {
            DispatcherPromotora dsprom = new DispatcherPromotora();
            Promotora prom = new Promotora();
            prom.MatrizPromotora.Codigo = pCodigoMatriz;
            // The name and address fields are upper-cased, so none of them may be null: ToUpper on
            // null throws.
            prom.NomePromotora = pNomePromotora.ToUpper();
            prom.CNPJ = pCNPJ;
            prom.EnderecoComercial.CEP = pCEP;
            prom.EnderecoComercial.Logradouro = pLogradouro.ToUpper();
            prom.EnderecoComercial.Numero = pNumeroLogradouro;
            prom.EnderecoComercial.Complemento = pComplemento.ToUpper();
            prom.EnderecoComercial.Bairro = pBairro.ToUpper();
            prom.EnderecoComercial.Cidade = pCidade.ToUpper();
            prom.EnderecoComercial.UF = pUF;
            prom.TelefoneComercial.DDD = pDDDCom;
            prom.TelefoneComercial.NumeroTelefone = pTelefoneCOM;
            prom.TelefoneCelular.DDD = pDDDCel;
            prom.TelefoneCelular.NumeroTelefone = pTelefoneCEL;
            prom.Email = pEmail;
            prom.ValorMeta = pValorMeta;
            prom.CodigoExterno = pCodigoExterno;
            prom.CodigoBancoRetencao = pCodigoBancoRetencao;
            prom.PromotoraRetencao = pRetencao;
            prom.PromotoraSubstabelecido = pSubstabelecido;
            prom.NumeroBanco = pBanco;
            prom.NumeroAgencia = pAgencia;
            prom.NumeroConta = pConta;
            prom.DVConta = pContaDV;
            prom.GerenteResponsavel = pGerenteResponsavel;
            prom.UrlWebHook = pUrlWebHook;
            prom.ApiKeyWebHook = pApiKey;
            prom.UrlWebHook2 = pUrlWebHook2;
            prom.ApiKeyWebHook2 = pApiKey2;

            // This is 0 when the copy feature is off or when the text is not an integer, for
            // example "12" gives 12 and "" gives 0. It is therefore never null, and the .Value
            // read below cannot fail.
            prom.CodigoPromotoraBaseVinculos =
                    Funcionalidades.PossuiCopiaVinculoPromotor() &&
                    int.TryParse(pCodigoPromotoraCopiaVinculos, out int copiaVinculosId)
                    ? copiaVinculosId
                    : (int?)0;
            prom.DadosCadastro.UsuarioInclusao = pLoginCadastro;
            int codigo = 0;
            try
            {
                // The new promotora must be inserted first, because its returned code is the
                // destination for the copied links.
                codigo = dsprom.IncluirPromotora(prom);

                // A base of 0 makes SalvarVinculosPromotora return without changing anything, so a
                // missing copy code skips the copy.
                if (Funcionalidades.PossuiCopiaVinculoPromotor())
                {
                    SalvarVinculosPromotora(codigo, prom.CodigoPromotoraBaseVinculos.Value, pLoginCadastro);
                }
            }
            catch (Exception ex)
            {
                // Every failure, including one in the link copy after the insert, is rethrown with
                // only its message, and the insert is not undone here.
                throw new MsgErroException("Erro na inclusão da Promotora. " + ex.Message);
            }
            return codigo;
        }

        /// <summary>
        /// Método para alteração de uma promotora
        /// </summary>
        /// <param name="pCodigoPromotora">Codigo da promotora</param>
        /// <param name="pCodigoMatriz">Codigo da matriz a que pertence</param>
        /// <param name="pNomePromotora">Nome da promotora</param>
        /// <param name="pCEP">CEP</param>
        /// <param name="pLogradouro">Logradouro</param>
        /// <param name="pNumeroLogradouro">Numero do logradouro</param>
        /// <param name="pComplemento">Complemento</param>
        /// <param name="pBairro">Bairro</param>
        /// <param name="pCidade">Cidade</param>
        /// <param name="pUF">Estado (UF)</param>
        /// <param name="pDDDCom">DDD comercial</param>
        /// <param name="pTelefoneCOM">Telefone comercial</param>
        /// <param name="pDDDCel">DDD Celular</param>
        /// <param name="pTelefoneCEL">Telefone Celular</param>
        /// <param name="pEmail">E-mail</param>
        /// <param name="pValorMeta">Valor da meta da promotora</param>
        /// <param name="pBanco">Numero do Banco</param>
        /// <param name="pAgencia">Numero da Agência</param>
        /// <param name="pConta">Numero da conta</param>
        /// <param name="pContaDV">DV da conta</param>
        /// <param name="pLoginAlteracao">Usuario que está realizando a alteração</param>
        /// <param name="pUrlWebHook">Url do WebHook Promotora|Tabela|Parceiro</param>
        /// <param name="pApiKey">APIKey do WebHook Promotora|Tabela|Parceiro</param>
        /// <param name="pUrlWebHook2">Url do WebHook Contrato</param>
        /// <param name="pApiKey2">APIKey do WebHook Contrato</param>
        public void AlterarPromotora(string pCodigoPromotora, string pCodigoMatriz, string pNomePromotora, string pCEP, string pLogradouro, string pNumeroLogradouro, string pComplemento, string pBairro, string pCidade, string pUF, string pDDDCom, string pTelefoneCOM, string pDDDCel, string pTelefoneCEL, List<string> pEmail, double pValorMeta, string pCodigoExterno, string pCodigoBancoRetencao, Boolean pRetencao, int pCodigoPVRetencao, bool pSubstabelecido, string pBanco, string pAgencia, string pConta, string pContaDV, string pLoginAlteracao, string pGerenteResponsavel, string pUrlWebHook, string pApiKey, string pUrlWebHook2, string pApiKey2, string pCodigoPromotoraCopiaVinculos)
        {
            DispatcherPromotora dsprom = new DispatcherPromotora();
            Promotora prom = new Promotora();
            prom.Codigo = pCodigoPromotora;
            prom.MatrizPromotora.Codigo = pCodigoMatriz;
            // Same upper-casing rule as the insert: these arguments must not be null.
            prom.NomePromotora = pNomePromotora.ToUpper();
            prom.EnderecoComercial.CEP = pCEP;
            prom.EnderecoComercial.Logradouro = pLogradouro.ToUpper();
            prom.EnderecoComercial.Numero = pNumeroLogradouro;
            prom.EnderecoComercial.Complemento = pComplemento.ToUpper();
            prom.EnderecoComercial.Bairro = pBairro.ToUpper();
            prom.EnderecoComercial.Cidade = pCidade.ToUpper();
            prom.EnderecoComercial.UF = pUF;
            prom.TelefoneComercial.DDD = pDDDCom;
            prom.TelefoneComercial.NumeroTelefone = pTelefoneCOM;
            prom.TelefoneCelular.DDD = pDDDCel;
            prom.TelefoneCelular.NumeroTelefone = pTelefoneCEL;
            prom.Email = pEmail;
            prom.ValorMeta = pValorMeta;
            prom.CodigoExterno = pCodigoExterno;
            prom.CodigoBancoRetencao = pCodigoBancoRetencao;
            prom.PromotoraRetencao = pRetencao;
            prom.CodigoPVRetencao = pCodigoPVRetencao;
            prom.PromotoraSubstabelecido = pSubstabelecido;
            prom.NumeroBanco = pBanco;
            prom.NumeroAgencia = pAgencia;
            prom.NumeroConta = pConta;
            prom.DVConta = pContaDV;
            prom.GerenteResponsavel = pGerenteResponsavel;
            prom.UrlWebHook = pUrlWebHook;
            prom.ApiKeyWebHook = pApiKey;
            prom.UrlWebHook2 = pUrlWebHook2;
            prom.ApiKeyWebHook2 = pApiKey2;

            // Same rule as the insert: 0 when the feature is off or the code is not numeric, which
            // skips the copy.
            prom.CodigoPromotoraBaseVinculos =
                    Funcionalidades.PossuiCopiaVinculoPromotor() &&
                    int.TryParse(pCodigoPromotoraCopiaVinculos, out int copiaVinculosId)
                    ? copiaVinculosId
                    : (int?)0;

            prom.DadosCadastro.UsuarioAlteracao = pLoginAlteracao;

            try
            {
                dsprom.AlterarPromotora(prom);

                // The copy needs an integer destination, so a promotora code that does not parse
                // skips it silently even with the feature on.
                if (Funcionalidades.PossuiCopiaVinculoPromotor() && int.TryParse(pCodigoPromotora, out int codigoPromo))
                {
                    SalvarVinculosPromotora(codigoPromo, prom.CodigoPromotoraBaseVinculos.Value, pLoginAlteracao);
                }
            }
            catch (Exception ex)
            {
                // The copy runs after the update, so a copy failure reports an error although the
                // update has already been sent.
                throw new MsgErroException("Erro na alteração da Promotora. " + ex.Message);
            }
        }

        /// <summary>
        /// Método para alterar o status da promotora
        /// </summary>
        /// <param name="pCodigoPromotora">Codigo da promotora</param>
        /// <param name="pStatus">Status da promotora</param>
        public void AlterarStatus(int pCodigoPromotora, TipoSituacao pStatus)
        {
            DispatcherPromotora dsprom = new DispatcherPromotora();
            dsprom.AlterarStatus(pCodigoPromotora, pStatus);
        }

        /// <summary>
        /// Método para consultar lista de promotoras
        /// </summary>
        /// <param name="pCodigo">Codigo para pesquisa</param>
        /// <param name="pCodigoMatriz">Codigo da promotora a que pertence</param>
        /// <param name="pFiltroNome">Nome para pesquisa</param>
        /// <param name="pStatus">Status para pesquisa</param>
        /// <param name="pStartRow">Item inicial</param>
        /// <param name="pMaxRows">Quantidade por pagina</param>
        /// <returns>Retorna uma colecao de objetos promotora</returns>
        public Promotoras ConsultarPromotora_ListaPaginada(string pLoginUsuario, int pCodigo, string pFiltroNome, string pCodigoMatriz, string pStatus, int pStartRow, int pMaxRows)
        {
            DispatcherPromotora dsprom = new DispatcherPromotora();
            return dsprom.ConsultarPromotora_ListaPaginada(pLoginUsuario, pCodigo, pFiltroNome, pCodigoMatriz, pStatus, pStartRow, pMaxRows);
        }

        /// <summary>
        /// Método para consultar a quantidade da lista de promotoras de acordo com os parametros informados
        /// </summary>
        /// <param name="pCodigo">Codigo para pesquisa</param>
        /// <param name="pCodigoMatriz">Codigo da promotora a que pertence</param>
        /// <param name="pFiltroNome">Nome para pesquisa</param>
        /// <param name="pStatus">Status para pesquisa</param>
        /// <returns>A quantidade da lista de promotoras de acordo com os parametros informados</returns>
        public int ConsultarPromotora_QtdListaPaginada(string pLoginUsuario, int pCodigo, string pFiltroNome, string pCodigoMatriz, string pStatus)
        {
            DispatcherPromotora dsprom = new DispatcherPromotora();
            return dsprom.ConsultarPromotora_QtdListaPaginada(pLoginUsuario, pCodigo, pFiltroNome, pCodigoMatriz, pStatus);
        }

        /// <summary>
        /// Método para consultar lista de promotoras
        /// </summary>
        /// <returns>Retorna uma colecao de objetos promotora</returns>
        public CmssPromotoras ConsultarListaPromotoras()
        {
            DispatcherPromotora dsprom = new DispatcherPromotora();
            return dsprom.ConsultarListaPromotoras();
        }

        /// <summary>
        /// Gerar DataSet p/ exportar para o CSV
        /// </summary>
        /// <param name="pLoginUsuario">Login do usuário</param>
        /// <returns>DataSet</returns>
        public DataSet GetDataSetToCSV(string pLoginUsuario)
        {
            DispatcherPromotora _dispatcher = new DispatcherPromotora();
            return _dispatcher.GetDataSetToCSV(pLoginUsuario);
        }

        /// <summary>
        /// Método para consultar lista de promotoras do combobox
        /// </summary>
        /// <returns>Retorna uma colecao de objetos promotora</returns>
        public Promotoras ConsultarPromotora_ComboBox(int pCodigoMatriz, TipoSituacao pSituacao)
        {
            DispatcherPromotora dsprom = new DispatcherPromotora();
            return dsprom.ConsultarPromotora_ComboBox(pCodigoMatriz, pSituacao);
        }

        /// <summary>
        /// Copia os vínculos de uma promotora base para a promotora informada.
        /// </summary>
        /// <param name="pCodPromotora">Código da promotora destino</param>
        /// <param name="pCodPromotoraBase">Código da promotora base dos vínculos</param>
        /// <param name="pLoginUsuario">Login do usuário</param>
        private void SalvarVinculosPromotora(int pCodPromotora, int pCodPromotoraBase, string pLoginUsuario)
        {
            // A base code of 0 or less, or a base equal to the destination, means no copy, and the
            // destination's current links stay as they are.
            if (pCodPromotoraBase <= 0 || pCodPromotoraBase == pCodPromotora) return;

            var boEmpregador = new BLL.BoEmpregador();
            // The destination's employer links are deleted before the copy, so afterwards it holds
            // only the base's links and a repeat run does not duplicate them.
            boEmpregador.ExcluirEmpregadoresDaPromotora(pCodPromotora);

            // Each copied employer link keeps the base's margin-consultation and
            // margin-reservation flags.
            var empregadorProms = boEmpregador.ConsultarPromotoraEmpregador(0, pCodPromotoraBase);
            if (empregadorProms != null && empregadorProms.Count > 0)
            {
                foreach (var empProm in empregadorProms)
                {
                    boEmpregador.IncluirPromotoraEmpregador(pCodPromotora, empProm.CodigoEmpregador, empProm.PossuiConsultaMargem, empProm.PossuiReservaMargem);
                }
            }

            var boTabFin = new BLL.BoTabFin();
            // Financing-table links are cleared the same way before copying, so the destination
            // ends up with exactly the copied set.
            boTabFin.ExcluirTabelaFinanciamentoPromotoras(0, pCodPromotora);
            var tabFinProms = boTabFin.ConsultarTabelaFinanciamentoPromotoras("P", pCodPromotoraBase);

            if (tabFinProms != null && tabFinProms.Count > 0)
            {
                _Logger.Debug("[BoPromotora.SalvarVinculosPromotora] - Início cópia TabFin | NovaPromotora={0} | Base={1} | QtdTabelas={2}", pCodPromotora, pCodPromotoraBase, tabFinProms.Count);

                foreach (var tabFinPromotoras in tabFinProms)
                {
                    // Only links with status "P" or "S" are recreated; links with any other status
                    // are dropped from the destination.
                    if (tabFinPromotoras.Status == "P" || tabFinPromotoras.Status == "S")
                    {
                        boTabFin.IncluirTabelaFinanciamentoPromotora(tabFinPromotoras.IDTabela, pCodPromotora);
                    }
                }

                _Logger.Debug("[BoPromotora.SalvarVinculosPromotora] - TABFIN_PROMOTORAS atualizado; iniciando sincronização por TFIDTAB");

                // Synchronizes every distinct table from the base list, including tables whose
                // link was not copied, and each table only once even if it is listed several
                // times.
                foreach (var idTabela in tabFinProms.Select(x => x.IDTabela).Distinct())
                {
                    _Logger.Debug("[BoPromotora.SalvarVinculosPromotora] - Sincronizar | TFIDTAB={0} | NovaPromotora={1}", idTabela, pCodPromotora);
                    // Runs after all inserts, so each table is synchronized with the destination
                    // link already in place.
                    boTabFin.SincronizarTabelaFinanciamento(idTabela, pLoginUsuario);
                }

                _Logger.Debug("[BoPromotora.SalvarVinculosPromotora] - Fim cópia TabFin | NovaPromotora={0}", pCodPromotora);
            }
        }
    }
}
