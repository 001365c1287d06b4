/*
 * Saves and reads consultation plans through DispatcherPlanoConsulta, creating a new dispatcher
 * per call. Insert and update run inside a DispatcherTransacionalJD and write the plan header,
 * then its detail rows, then the promotora links. They commit at the end, and on any failure they
 * roll back and rethrow with a message. Updates are versioned: the header update returns a
 * sequence number under which the detail rows are rewritten. Read methods are pass-throughs,
 * except ConsultasDetalhesPlano, which assembles one plan from three queries.
 */
using System;
using System.Collections.Generic;
using static IXTEREN.Back.DML.TiposBack;
using IXTEREN.Consig.DML;
using IXTEREN.Consig.DAL;

namespace IXTEREN.Consig.BLL
{
    public class BoPlanoConsulta
    {
        public void IncluirPlanoConsulta(String pNomePlano, String pTipoPlano, List<PlanoConsultaDetalhes> pDetalhesPlano, List<Int32> pPromotoras)
        {
            DispatcherPlanoConsulta vConsig = new DispatcherPlanoConsulta();
            DispatcherTransacionalJD vTrans = new DispatcherTransacionalJD();

            vTrans.AddDispatcher(vConsig);

            vTrans.BeginTrans();

            try
            {

                // The new plan code from the header insert keys every detail row and promotora
                // link below, and the details of a new plan use sequence 1.
                Int32 vCodigoPlano = vConsig.IncluirPlanoConsulta(pNomePlano, pTipoPlano);

                foreach (PlanoConsultaDetalhes vDetalhePlano in pDetalhesPlano)
                {
                    vConsig.IncluirDetalhePlanoConsulta(vCodigoPlano, 1, vDetalhePlano.EmpresaConsulta, vDetalhePlano.Metodo, vDetalhePlano.QuantidadeMes, vDetalhePlano.QuantidadeAdic, vDetalhePlano.ValorUnitario);
                }

                foreach (Int32 vPromotora in pPromotoras)
                {
                    vConsig.AlterarPlanoNaPromotora(vPromotora, vCodigoPlano);
                }

                vTrans.Commit();
            }
            catch (Exception er)
            {
                vTrans.Rollback();
                // Only the inner message is kept, and insert and update use the same text.
                throw new Exception("Erro ao cadastrar plano: " + er.Message);
            }
        }

        public void AlterarPlanoConsulta(Int32 pCodigoPlano, String pNomePlano, String pTipoPlano, Int32 pControleVersao, List<PlanoConsultaDetalhes> pDetalhesPlano, List<Int32> pPromotoras)
        {
            DispatcherPlanoConsulta vConsig = new DispatcherPlanoConsulta();
            DispatcherTransacionalJD vTrans = new DispatcherTransacionalJD();

            vTrans.AddDispatcher(vConsig);

            vTrans.BeginTrans();

            try
            {

                Int32 vSequencialPlano = vConsig.AlterarPlanoConsulta(pCodigoPlano, pNomePlano, pTipoPlano, pControleVersao);
                // Details under the returned sequence are deleted and then rewritten from
                // pDetalhesPlano, so the list must hold the full set rather than only the changes.
                vConsig.ExcluirDetalhePlanoConsulta(pCodigoPlano, vSequencialPlano);

                foreach (PlanoConsultaDetalhes vDetalhePlano in pDetalhesPlano)
                {
                    vConsig.IncluirDetalhePlanoConsulta(pCodigoPlano, vSequencialPlano, vDetalhePlano.EmpresaConsulta, vDetalhePlano.Metodo, vDetalhePlano.QuantidadeMes, vDetalhePlano.QuantidadeAdic, vDetalhePlano.ValorUnitario);
                }

                // Existing promotora links for the plan are removed first, passing 0 as the
                // promotora, and are then rebuilt from pPromotoras.
                vConsig.ExcluirPlanoNaPromotora(0, pCodigoPlano);

                foreach (Int32 vPromotora in pPromotoras)
                {
                    vConsig.AlterarPlanoNaPromotora(vPromotora, pCodigoPlano);
                }

                vTrans.Commit();
            }
            catch (Exception er)
            {
                vTrans.Rollback();
                throw new Exception("Erro ao cadastrar plano: " + er.Message);
            }
        }

        public PlanosConsulta ConsultarListaDePlanos(Int32 pCodigoPlano, Int32 pSequencial)
        {
            DispatcherPlanoConsulta vConsig = new DispatcherPlanoConsulta();

            return vConsig.ConsultarListaDePlanos(pCodigoPlano, pSequencial);
        }

        public PlanoConsulta ConsultasDetalhesPlano(Int32 pCodigoPlano, Int32 pSequencial)
        {

            DispatcherPlanoConsulta vConsig = new DispatcherPlanoConsulta();

            PlanoConsulta vPlano = new PlanoConsulta();

            // The header comes from the first item of the list query. Details use the same code
            // and sequence, while promotoras are looked up by plan code alone.
            vPlano = vConsig.ConsultarListaDePlanos(pCodigoPlano, pSequencial)[0];
            vPlano.DetalhesPlano = vConsig.ConsultarDetalhesPlano(pCodigoPlano, pSequencial);
            vPlano.Promotoras = vConsig.ConsultarPromotorasPlano(pCodigoPlano);

            return vPlano;
        }

        public PlanoConsulta ValidarPlano(Int32 pCodigoPromotora, Int32 pCodigoLoja, TipoConsultaFonte pTipoFonte, MetodoConsultaFonte pMetodo)
        {
            DispatcherPlanoConsulta vConsig = new DispatcherPlanoConsulta();

            return vConsig.ValidarPlano(pCodigoPromotora, pCodigoLoja, pTipoFonte, pMetodo);

        }

        public PlanosConsultaDetalhes ConsultarSaldoPlano(Int32 pCodigoPromotora)
        {
            DispatcherPlanoConsulta vConsig = new DispatcherPlanoConsulta();

            return vConsig.ConsultarSaldoPlano(pCodigoPromotora);
        }
    }
}
