-- 2.5.3.0 升级到 2.9.0.0 的数据库脚本（SQL Server 2005），由 Upgrade2530_2900 执行，之后程序给这些新字段
-- 填值：节点、订单、赠品的类型（UpgradeFieldDefault）、订单明细的实际数量和金额（UpgradeOrderItem），
-- 以及会员积分支出的消费标记（UpgradeUserConsumeLog）。
ALTER TABLE [dbo].[PE_Nodes] ADD [ConfigType] [int] NULL
GO
ALTER TABLE [dbo].[PE_Orders] ADD [OrderKind] [int] NULL
GO
ALTER TABLE [dbo].[PE_Present] ADD [PresentType] [int] NULL
GO
ALTER TABLE [dbo].[PE_OrderItem] ADD [TrueAmount] [int] NULL
GO
ALTER TABLE [dbo].[PE_OrderItem] ADD [TrueSubTotal] [money] NULL
GO
ALTER TABLE [dbo].[PE_UserExpLog] ADD [IsConsume] [bit] NOT NULL DEFAULT (0)
GO
